using MeldaFen;
using Xunit;

namespace MeldaFen.Tests;

public class StringsTests
{
    // Picking a language gives each of the fourteen text classes of Strings its own text, every member set.
    [Theory]
    [InlineData(Language.Ja)]
    [InlineData(Language.Es)]
    [InlineData(Language.De)]
    [InlineData(Language.Fr)]
    [InlineData(Language.Ko)]
    public void EveryTextClassHasItsOwnText(Language language)
    {
        Strings english = Languages.Strings(Language.En), picked = Languages.Strings(language);
        var texts = typeof(Strings).GetProperties().Where(p => p.PropertyType.DeclaringType == typeof(Strings)).ToArray();
        Assert.Equal(14, texts.Length);
        foreach (var text in texts)
        {
            object mine = text.GetValue(picked)!;
            Assert.NotSame(text.GetValue(english), mine);
            foreach (var member in text.PropertyType.GetProperties())
            {
                object? value = member.GetValue(mine);
                Assert.True(value is string words ? words.Length > 0 : value is Delegate, $"{language} {text.Name}.{member.Name}");
            }
        }
    }
}
