using MeldaFen;
using Xunit;

namespace MeldaFen.Tests;

public class StringsTests
{
    // Picking a language gives every text class its own text in that language, every member set and every format giving text.
    [Theory]
    [InlineData(Language.En)]
    [InlineData(Language.Nl)]
    [InlineData(Language.Ja)]
    [InlineData(Language.Es)]
    [InlineData(Language.De)]
    [InlineData(Language.Fr)]
    [InlineData(Language.Ko)]
    [InlineData(Language.Ru)]
    [InlineData(Language.Pt)]
    [InlineData(Language.It)]
    [InlineData(Language.Tr)]
    [InlineData(Language.Pl)]
    public void EveryTextClassHasItsOwnText(Language language)
    {
        Strings english = Languages.Strings(Language.En), picked = Languages.Strings(language);
        var texts = typeof(Strings).GetProperties();
        // Fourteen text classes are nested in Strings; adding or removing one means changing this
        // count.
        Assert.Equal(14, texts.Count(p => p.PropertyType.DeclaringType == typeof(Strings)));
        foreach (var text in texts)
        {
            // Each side is read with Current set to its own language, and Current is put back to
            // English at the end so later tests start from English.
            Languages.Current = Language.En;
            object theirs = text.GetValue(english)!;
            Languages.Current = language;
            object mine = text.GetValue(picked)!;
            // English is compared with itself, so only the other languages must hand out a
            // different instance.
            if (language != Language.En) Assert.NotSame(theirs, mine);
            foreach (var member in text.PropertyType.GetProperties())
            {
                object? value = member.GetValue(mine);
                // Format delegates are called with 2 for every int parameter and "Ann" for the
                // rest, so the text they give is what gets checked.
                if (value is Delegate format)
                    value = format.DynamicInvoke(format.GetType().GetMethod("Invoke")!.GetParameters()
                        .Select(parameter => parameter.ParameterType == typeof(int) ? (object)2 : "Ann").ToArray());
                // Texts must be non-empty; any other member only has to be non-null.
                Assert.True(value is string words ? words.Length > 0 : value is not null, $"{language} {text.Name}.{member.Name}");
            }
        }
        Languages.Current = Language.En;
    }

    // Polish counts its computers with the plural rule: one "komputera", then "komputerów".
    [Theory]
    [InlineData(1, "Do 1 komputera")]
    [InlineData(2, "Do 2 komputerów")]
    [InlineData(5, "Do 5 komputerów")]
    [InlineData(12, "Do 12 komputerów")]
    [InlineData(22, "Do 22 komputerów")]
    public void PolishCountsComputers(int count, string expected) =>
        Assert.Equal(expected, Languages.Strings(Language.Pl).Settings.UpToPcs(count));
}
