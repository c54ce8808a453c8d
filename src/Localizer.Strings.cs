/*
 * Supplies user-facing text in several languages in two forms: formatter methods that splice
 * runtime values into fixed sentences, and immutable per-language text records. SentenceFormats,
 * nested privately in Strings, groups its methods by language (Korean, Polish, Portuguese,
 * Russian, Spanish, Turkish), with the same member order and argument shapes for each. Every
 * formatter is a pure expression that returns a new string built only from its arguments, and none
 * of them hold state. OwnFriendsText and ChangelogText each expose one static readonly instance
 * per language, with every property required and init-only, so the instances are fixed once the
 * type is initialized.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    private sealed partial class SentenceFormats
    {
        /// <summary>
        /// Inserts both numbers as given with no range check, so (3, 10) yields "3 / 10" and (0, 0)
        /// yields "0 / 0".
        /// </summary>
        internal string KoreanPosition(int number, int count) => $"{number} / {count}";
        /// <summary>
        /// The fixed sentence ends with a space before tryIt is appended; a null tryIt concatenates
        /// as empty and leaves that trailing space.
        /// </summary>
        internal string KoreanOnScreenNow(string tryIt) => "지금 화면에 나오고 있어요. " + tryIt;
        /// <summary>
        /// Keeps the weather name's casing as passed. The Portuguese, Russian and Spanish versions
        /// lowercase it instead.
        /// </summary>
        internal string KoreanWithWeather(string weather) => weather + " 효과와 함께";
        /// <summary>
        /// Matches only the eight lowercase English keys, exactly and case-sensitively, so "Dawn"
        /// falls to the discard arm and comes back unchanged. A null name matches no constant and
        /// is returned as null.
        /// </summary>
        internal string KoreanTimeOfDay(string name) => name switch
        {
            "dawn" => "새벽", "sunrise" => "일출", "morning" => "아침", "midday" => "한낮",
            "golden" => "골든 아워", "sunset" => "일몰", "dusk" => "해 질 녘", "night" => "밤", _ => name
        };
        /// <summary>
        /// Builds exactly the same text as KoreanVersionLabel, so the two return equal strings for
        /// any version.
        /// </summary>
        internal string KoreanVersion(string version) => "버전 " + version;
        /// <summary>
        /// Uses one counter form for every count with no singular/plural branch, so 1 gives "PC 최대
        /// 1대". Compare PolishUpToComputers.
        /// </summary>
        internal string KoreanUpToComputers(int count) => $"PC 최대 {count}대";
        /// <summary>
        /// The limit of 5 is literal text here and is not taken from the count passed to
        /// KoreanUpToComputers. The price is inserted verbatim, so any currency symbol and digit
        /// grouping must already be in the argument.
        /// </summary>
        internal string KoreanUpgradePitch(string price) => "같은 키로 PC 최대 5대까지. 딱 한 번, " + price + "만 더 내면 돼요.";
        internal string KoreanBuyFor(string price) => price + "에 구매";
        /// <summary>
        /// Two spaces separate the name from the check mark, matching the other *Checked
        /// formatters.
        /// </summary>
        internal string KoreanOtherWeatherChecked(string weather) => "다른 날씨: " + weather + "  ✓";
        internal string KoreanTitleChecked(string title) => title + "  ✓";
        internal string KoreanScreen(int number) => $"화면 {number}";
        internal string KoreanVersionReady(string version) => version + " 버전이 준비됐어요.";
        internal string KoreanVersionLabel(string version) => "버전 " + version;
        /// <summary>
        /// The email's final sound is never inspected, so the combined particle "(으)로" is written
        /// to read correctly after either ending.
        /// </summary>
        internal string KoreanSendCode(string email) => "본인 확인을 위해 " + email + "(으)로 코드를 보낼게요.";
        /// <summary>
        /// The digit count 6 is literal text and is not tied to any code length.
        /// </summary>
        internal string KoreanEnterCode(string email) => email + "(으)로 보낸 6자리 코드를 입력하세요.";
        /// <summary>
        /// Puts day before kind, the reverse of the Polish, Portuguese, Russian, Spanish and
        /// Turkish versions, which lead with kind.
        /// </summary>
        internal string KoreanAddedOn(string kind, string day) => day + "에 추가한 " + kind;
        internal string KoreanLastUsed(string time) => "마지막 사용: " + time;
        /// <summary>
        /// (2, 7) yields "2 z 7".
        /// </summary>
        internal string PolishPosition(int number, int count) => $"{number} z {count}";
        internal string PolishOnScreenNow(string tryIt) => "Już jest na twoim ekranie. " + tryIt;
        /// <summary>
        /// Maps seven exact Polish weather names to instrumental-case phrases. Any other name falls
        /// to "Z efektem: " plus the name lowercased with invariant rules, so "Mgła" gives "Z
        /// efektem: mgła". A null weather matches no arm and reaches ToLowerInvariant, which throws
        /// NullReferenceException.
        /// </summary>
        internal string PolishWithWeather(string weather) => weather switch
        {
            "Śnieg" => "Ze śniegiem", "Śnieżyca" => "Ze śnieżycą", "Deszcz" => "Z deszczem", "Sakura" => "Z sakurą",
            "Liście" => "Z liśćmi", "Świetliki" => "Ze świetlikami", "Spadające gwiazdy" => "Ze spadającymi gwiazdami",
            _ => "Z efektem: " + weather.ToLowerInvariant()
        };
        /// <summary>
        /// Uses the same eight keys and pass-through default as KoreanTimeOfDay.
        /// </summary>
        internal string PolishTimeOfDay(string name) => name switch
        {
            "dawn" => "Świt", "sunrise" => "Wschód słońca", "morning" => "Poranek", "midday" => "Południe",
            "golden" => "Złota godzina", "sunset" => "Zachód słońca", "dusk" => "Zmierzch", "night" => "Noc", _ => name
        };
        internal string PolishVersion(string version) => "Wersja " + version;
        /// <summary>
        /// Only a count of exactly 1 takes the singular "komputera". Every other value, including 0
        /// and negatives, uses "komputerów", so 5 gives "Do 5 komputerów".
        /// </summary>
        internal string PolishUpToComputers(int count) => count == 1 ? "Do 1 komputera" : $"Do {count} komputerów";
        /// <summary>
        /// As with the other UpgradePitch formatters, the 5 is literal and the price is inserted
        /// unformatted.
        /// </summary>
        internal string PolishUpgradePitch(string price) => "Ten sam klucz, do 5 komputerów. Dopłacasz tylko " + price + ", jednorazowo.";
        internal string PolishBuyFor(string price) => "Kup za " + price;
        internal string PolishOtherWeatherChecked(string weather) => "Inna pogoda: " + weather + "  ✓";
        internal string PolishTitleChecked(string title) => title + "  ✓";
        internal string PolishScreen(int number) => $"Ekran {number}";
        internal string PolishVersionReady(string version) => "Wersja " + version + " jest gotowa.";
        internal string PolishVersionLabel(string version) => "Wersja " + version;
        internal string PolishSendCode(string email) => "Żeby mieć pewność, że to ty, wyślemy kod na " + email + ".";
        internal string PolishEnterCode(string email) => "Wpisz 6-cyfrowy kod, który wysłaliśmy na " + email + ".";
        /// <summary>
        /// kind leads and day follows after a comma, giving "kind, dodany day". The participle has
        /// a single fixed form whatever kind is.
        /// </summary>
        internal string PolishAddedOn(string kind, string day) => kind + ", dodany " + day;
        internal string PolishLastUsed(string time) => "Ostatnio używany " + time;
        internal string PortuguesePosition(int number, int count) => $"{number} de {count}";
        internal string PortugueseOnScreenNow(string tryIt) => "Está no teu ecrã agora mesmo. " + tryIt;
        /// <summary>
        /// Lowercases the whole weather name with invariant rules, so "Neve" gives "Com neve". A
        /// null weather throws NullReferenceException.
        /// </summary>
        internal string PortugueseWithWeather(string weather) => "Com " + weather.ToLowerInvariant();
        internal string PortugueseTimeOfDay(string name) => name switch
        {
            "dawn" => "Aurora", "sunrise" => "Nascer do sol", "morning" => "Manhã", "midday" => "Meio-dia",
            "golden" => "Hora dourada", "sunset" => "Pôr do sol", "dusk" => "Anoitecer", "night" => "Noite", _ => name
        };
        internal string PortugueseVersion(string version) => "Versão " + version;
        /// <summary>
        /// Uses no singular branch, so 1 gives "Até 1 PCs".
        /// </summary>
        internal string PortugueseUpToComputers(int count) => $"Até {count} PCs";
        internal string PortugueseUpgradePitch(string price) => "A mesma chave, até 5 PCs. Só mais " + price + ", uma vez.";
        internal string PortugueseBuyFor(string price) => "Comprar por " + price;
        internal string PortugueseOtherWeatherChecked(string weather) => "Outros efeitos: " + weather + "  ✓";
        internal string PortugueseTitleChecked(string title) => title + "  ✓";
        internal string PortugueseScreen(int number) => $"Ecrã {number}";
        internal string PortugueseVersionReady(string version) => "A versão " + version + " está pronta.";
        internal string PortugueseVersionLabel(string version) => "Versão " + version;
        internal string PortugueseSendCode(string email) => "Para confirmar que és tu, vamos enviar um código para " + email + ".";
        internal string PortugueseEnterCode(string email) => "Escreve o código de 6 dígitos que enviámos para " + email + ".";
        /// <summary>
        /// Both arguments are concatenated verbatim around " adicionado a ", so day must already be
        /// formatted by the caller.
        /// </summary>
        internal string PortugueseAddedOn(string kind, string day) => kind + " adicionado a " + day;
        internal string PortugueseLastUsed(string time) => "Usado a " + time;
        internal string RussianPosition(int number, int count) => $"{number} из {count}";
        internal string RussianOnScreenNow(string tryIt) => "Это уже на твоём экране. " + tryIt;
        /// <summary>
        /// Invariant lowercasing also handles Cyrillic, so "Снег" gives "Плюс снег". A null weather
        /// throws NullReferenceException.
        /// </summary>
        internal string RussianWithWeather(string weather) => "Плюс " + weather.ToLowerInvariant();
        internal string RussianTimeOfDay(string name) => name switch
        {
            "dawn" => "Рассвет", "sunrise" => "Восход", "morning" => "Утро", "midday" => "Полдень",
            "golden" => "Золотой час", "sunset" => "Закат", "dusk" => "Сумерки", "night" => "Ночь", _ => name
        };
        internal string RussianVersion(string version) => "Версия " + version;
        /// <summary>
        /// The count goes in unchanged, and "ПК" is used for every value.
        /// </summary>
        internal string RussianUpToComputers(int count) => $"До {count} ПК";
        internal string RussianUpgradePitch(string price) => "Тот же ключ, до 5 ПК. Всего " + price + " сверху, один раз.";
        internal string RussianBuyFor(string price) => "Купить за " + price;
        internal string RussianOtherWeatherChecked(string weather) => "Другая погода: " + weather + "  ✓";
        internal string RussianTitleChecked(string title) => title + "  ✓";
        internal string RussianScreen(int number) => $"Экран {number}";
        internal string RussianVersionReady(string version) => "Версия " + version + " готова.";
        internal string RussianVersionLabel(string version) => "Версия " + version;
        internal string RussianSendCode(string email) => "Чтобы убедиться, что это ты, мы отправим код на " + email + ".";
        internal string RussianEnterCode(string email) => "Введи 6-значный код, который мы отправили на " + email + ".";
        internal string RussianAddedOn(string kind, string day) => kind + ", добавлен " + day;
        /// <summary>
        /// time is appended as given after a space, so the caller supplies any relative or absolute
        /// wording.
        /// </summary>
        internal string RussianLastUsed(string time) => "Был в сети " + time;
        internal string SpanishPosition(int number, int count) => $"{number} de {count}";
        internal string SpanishOnScreenNow(string tryIt) => "Ya está en tu pantalla. " + tryIt;
        /// <summary>
        /// Lowercases like the Portuguese version, so "Lluvia" gives "Con lluvia". A null weather
        /// throws NullReferenceException.
        /// </summary>
        internal string SpanishWithWeather(string weather) => "Con " + weather.ToLowerInvariant();
        internal string SpanishTimeOfDay(string name) => name switch
        {
            "dawn" => "Alba", "sunrise" => "Amanecer", "morning" => "Mañana", "midday" => "Mediodía",
            "golden" => "Hora dorada", "sunset" => "Atardecer", "dusk" => "Anochecer", "night" => "Noche", _ => name
        };
        internal string SpanishVersion(string version) => "Versión " + version;
        internal string SpanishUpToComputers(int count) => $"Hasta {count} PC";
        internal string SpanishUpgradePitch(string price) => "La misma clave, hasta 5 PC. Solo " + price + " más, una vez.";
        internal string SpanishBuyFor(string price) => "Comprar por " + price;
        internal string SpanishOtherWeatherChecked(string weather) => "Otro clima: " + weather + "  ✓";
        internal string SpanishTitleChecked(string title) => title + "  ✓";
        internal string SpanishScreen(int number) => $"Pantalla {number}";
        internal string SpanishVersionReady(string version) => "La versión " + version + " está lista.";
        internal string SpanishVersionLabel(string version) => "Versión " + version;
        internal string SpanishSendCode(string email) => "Para saber que eres tú, enviaremos un código a " + email + ".";
        internal string SpanishEnterCode(string email) => "Escribe el código de 6 dígitos que enviamos a " + email + ".";
        /// <summary>
        /// The participle is fixed in the feminine form "agregada", whatever kind holds.
        /// </summary>
        internal string SpanishAddedOn(string kind, string day) => kind + " agregada el " + day;
        internal string SpanishLastUsed(string time) => "Usada por última vez " + time;
        /// <summary>
        /// Uses a bare slash with no spaces, so (3, 10) gives "3/10", unlike the spaced Korean
        /// form.
        /// </summary>
        internal string TurkishPosition(int number, int count) => $"{number}/{count}";
        internal string TurkishOnScreenNow(string tryIt) => "Şu an ekranında. " + tryIt;
        /// <summary>
        /// Appends the postposition " ile" without changing the weather name's casing.
        /// </summary>
        internal string TurkishWithWeather(string weather) => weather + " ile";
        internal string TurkishTimeOfDay(string name) => name switch
        {
            "dawn" => "Şafak", "sunrise" => "Gün doğumu", "morning" => "Sabah", "midday" => "Öğle",
            "golden" => "Altın saat", "sunset" => "Gün batımı", "dusk" => "Alacakaranlık", "night" => "Gece", _ => name
        };
        internal string TurkishVersion(string version) => "Sürüm " + version;
        internal string TurkishUpToComputers(int count) => $"En fazla {count} PC";
        internal string TurkishUpgradePitch(string price) => "Aynı anahtar, en fazla 5 PC. Sadece " + price + " daha, bir kez.";
        /// <summary>
        /// The price comes before the verb phrase, following Turkish word order.
        /// </summary>
        internal string TurkishBuyFor(string price) => price + " karşılığında al";
        internal string TurkishOtherWeatherChecked(string weather) => "Diğer hava: " + weather + "  ✓";
        internal string TurkishTitleChecked(string title) => title + "  ✓";
        internal string TurkishScreen(int number) => $"Ekran {number}";
        internal string TurkishVersionReady(string version) => "Sürüm " + version + " hazır.";
        internal string TurkishVersionLabel(string version) => "Sürüm " + version;
        /// <summary>
        /// The email sits before " adresine", so the sentence reads correctly whatever the address
        /// is, without case suffix rules on the address itself.
        /// </summary>
        internal string TurkishSendCode(string email) => "Sen olduğundan emin olmak için " + email + " adresine bir kod göndereceğiz.";
        internal string TurkishEnterCode(string email) => email + " adresine gönderdiğimiz 6 haneli kodu yaz.";
        internal string TurkishAddedOn(string kind, string day) => kind + ", eklendi: " + day;
        internal string TurkishLastUsed(string time) => "Son kullanım: " + time;
    }

}

/// <summary>The friends-page text that varies by language.</summary>
public sealed class OwnFriendsText
{
    /// <summary>
    /// Both properties are required, so an object initializer that omits either one fails to
    /// compile. init prevents changes after construction.
    /// </summary>
    public required string FamilyInfo { get; init; }
    public required string ComputersOwnInfo { get; init; }

    /// <summary>
    /// One shared instance per language. Being static readonly, each reference is fixed at type
    /// initialization, and because the properties are init-only the text can't be changed
    /// afterwards either.
    /// </summary>
    public static readonly OwnFriendsText English = new()
    {
        FamilyInfo = "This friends list is yours. Family with their own email are already here. To add anyone else, invite them by email above.",
        ComputersOwnInfo = "Want everyone to have their own name and friends? On their computer, they open Friends and choose Make this PC yours, or Make this Mac yours on a Mac.",
    };

    /// <summary>
    /// Japanese button names are wrapped in 「」 quotes, while the English, Spanish and other
    /// Latin-script instances embed them bare.
    /// </summary>
    public static readonly OwnFriendsText Japanese = new()
    {
        FamilyInfo = "この友だちリストはあなた専用です。自分のメールアドレスを使っている家族は、もう追加されています。ほかの人は上からメールで招待してください。",
        ComputersOwnInfo = "家族それぞれが自分の名前と友だちを持てるようにしたいですか？そのパソコンで「友だち」タブを開き、PCなら「このPCを自分専用にする」、Macなら「このMacを自分専用にする」を選んでもらってください。",
    };

    public static readonly OwnFriendsText Spanish = new()
    {
        FamilyInfo = "Esta lista de amigos es tuya. Tus familiares con su propio email ya están aquí. Para añadir a alguien más, invítalo por email arriba.",
        ComputersOwnInfo = "¿Quieres que todos tengan su propio nombre y sus amigos? Cada uno abre Amigos en su computadora y elige Haz tuya esta PC, o Haz tuya esta Mac en una Mac.",
    };

    public static readonly OwnFriendsText German = new()
    {
        FamilyInfo = "Diese Freundesliste gehört dir. Familienmitglieder mit eigener E-Mail sind schon hier. Alle anderen lädst du oben per E-Mail ein.",
        ComputersOwnInfo = "Soll jeder seinen eigenen Namen und eigene Freunde haben? Jeder öffnet auf seinem Computer Freunde und wählt Mach diesen PC zu deinem, auf einem Mac Mach diesen Mac zu deinem.",
    };

    public static readonly OwnFriendsText French = new()
    {
        FamilyInfo = "Cette liste d'amis est à toi. Ceux de ta famille avec leur propre e-mail sont déjà là. Pour ajouter quelqu'un d'autre, invite-le par e-mail plus haut.",
        ComputersOwnInfo = "Tu veux que chacun ait son nom et ses amis ? Sur son ordinateur, il ouvre Amis et choisit Fais de ce PC le tien, ou Fais de ce Mac le tien sur un Mac.",
    };

    public static readonly OwnFriendsText Korean = new()
    {
        FamilyInfo = "이 친구 목록은 내 거예요. 본인의 이메일을 사용하는 가족은 이미 여기 있어요. 다른 사람은 위에서 이메일로 초대하세요.",
        ComputersOwnInfo = "모두가 각자의 이름과 친구를 갖게 하고 싶나요? 각자의 컴퓨터에서 친구 탭을 열고 PC에서는 '이 PC를 내 것으로 만들기', Mac에서는 '이 Mac을 내 것으로 만들기'를 선택하면 돼요.",
    };

    /// <summary>
    /// The Russian text quotes the tab and action names with «» guillemets inside the sentence.
    /// </summary>
    public static readonly OwnFriendsText Russian = new()
    {
        FamilyInfo = "Это твой список друзей. Родные со своей почтой уже здесь. Чтобы добавить кого-то ещё, укажи его почту выше.",
        ComputersOwnInfo = "Хочешь, чтобы у каждого были своё имя и друзья? Пусть каждый на своём компьютере откроет «Друзья» и выберет «Сделай этот ПК своим» или, на Mac, «Сделай этот Mac своим».",
    };

    public static readonly OwnFriendsText Portuguese = new()
    {
        FamilyInfo = "Esta lista de amigos é tua. A família com e-mail próprio já está aqui. Para juntares mais alguém, convida-o por e-mail acima.",
        ComputersOwnInfo = "Queres que cada pessoa tenha o seu nome e os seus amigos? No computador dela, abre Amigos e escolhe Torna este PC teu, ou Torna este Mac teu num Mac.",
    };

    public static readonly OwnFriendsText Italian = new()
    {
        FamilyInfo = "Questa lista di amici è tua. La famiglia con la propria email è già qui. Per aggiungere qualcun altro, invitalo via email qui sopra.",
        ComputersOwnInfo = "Vuoi che ognuno abbia il suo nome e i suoi amici? Sul suo computer, apre Amici e sceglie Rendi tuo questo PC, o Rendi tuo questo Mac su un Mac.",
    };

    public static readonly OwnFriendsText Turkish = new()
    {
        FamilyInfo = "Bu arkadaş listesi senin. Kendi e-postası olan aile üyelerin zaten burada. Başka birini eklemek için yukarıdan e-postayla davet et.",
        ComputersOwnInfo = "Herkesin kendi adı ve arkadaşları olsun mu? Kendi bilgisayarlarında Arkadaşlar'ı açıp Bu bilgisayarı kendine ait yap'ı, Mac'teyse Bu Mac'i kendine ait yap'ı seçsinler.",
    };

    public static readonly OwnFriendsText Dutch = new()
    {
        FamilyInfo = "Deze vriendenlijst is van jou. Gezinsleden met een eigen e-mailadres staan er al in. Wil je iemand anders toevoegen, nodig ze dan hierboven uit per e-mail.",
        ComputersOwnInfo = "Wil je dat iedereen een eigen naam en vrienden heeft? Op hun eigen computer openen ze Vrienden en kiezen ze Maak deze pc van jou, of Maak deze Mac van jou op een Mac.",
    };

    /// <summary>
    /// The Polish instance uses „” quotes around the tab and action names.
    /// </summary>
    public static readonly OwnFriendsText Polish = new()
    {
        FamilyInfo = "Ta lista znajomych jest twoja. Rodzina z własnym e-mailem już tu jest. Żeby dodać kogoś jeszcze, zaproś tę osobę e-mailem powyżej.",
        ComputersOwnInfo = "Każdy może mieć własne imię i znajomych: na swoim komputerze wystarczy otworzyć zakładkę „Znajomi” i wybrać „Własny e-mail na tym komputerze”, a na Macu „Własny e-mail na tym Macu”.",
    };

}

/// <summary>The small chrome for the changelog tab.</summary>
public sealed class ChangelogText
{
    /// <summary>
    /// Label for the changelog tab itself. It is required like every other property here, so each
    /// language instance must supply it.
    /// </summary>
    public required string Tab { get; init; }
    /// <summary>The section labels, short.</summary>
    public required string NewLabel { get; init; }
    /// <summary>
    /// Like NewLabel, this is a short section heading and is set for every language instance.
    /// </summary>
    public required string ImprovedLabel { get; init; }
    public required string FixedLabel { get; init; }
    /// <summary>The date on a version, in this language's usual long form.</summary>
    public required string DateFormat { get; init; }

    /// <summary>
    /// DateFormat values are .NET custom DateTime patterns: "MMMM" is the full month name, "d" the
    /// day without a leading zero and "yyyy" the four-digit year. Month names come from whatever
    /// culture is passed when formatting, not from this pattern.
    /// </summary>
    public static readonly ChangelogText English = new() { Tab = "Changelog", NewLabel = "New", ImprovedLabel = "Improved", FixedLabel = "Fixed", DateFormat = "MMMM d, yyyy" };
    /// <summary>
    /// 年, 月 and 日 are not format specifiers, so .NET copies them through literally between the
    /// year, month and day numbers.
    /// </summary>
    public static readonly ChangelogText Japanese = new() { Tab = "更新履歴", NewLabel = "新機能", ImprovedLabel = "改善", FixedLabel = "修正", DateFormat = "yyyy年M月d日" };
    /// <summary>
    /// Single-quoted 'de' is emitted literally, giving the day, "de", the month name, "de", then
    /// the year.
    /// </summary>
    public static readonly ChangelogText Spanish = new() { Tab = "Cambios", NewLabel = "Nuevo", ImprovedLabel = "Mejorado", FixedLabel = "Corregido", DateFormat = "d 'de' MMMM 'de' yyyy" };
    public static readonly ChangelogText German = new() { Tab = "Änderungen", NewLabel = "Neu", ImprovedLabel = "Verbessert", FixedLabel = "Behoben", DateFormat = "d. MMMM yyyy" };
    public static readonly ChangelogText French = new() { Tab = "Nouveautés", NewLabel = "Nouveau", ImprovedLabel = "Amélioré", FixedLabel = "Corrigé", DateFormat = "d MMMM yyyy" };
    public static readonly ChangelogText Korean = new() { Tab = "업데이트 내역", NewLabel = "새 기능", ImprovedLabel = "개선", FixedLabel = "수정", DateFormat = "yyyy년 M월 d일" };
    /// <summary>
    /// The quoted 'г.' is appended literally after the year.
    /// </summary>
    public static readonly ChangelogText Russian = new() { Tab = "Что нового", NewLabel = "Новое", ImprovedLabel = "Улучшено", FixedLabel = "Исправлено", DateFormat = "d MMMM yyyy 'г.'" };
    public static readonly ChangelogText Portuguese = new() { Tab = "Novidades", NewLabel = "Novo", ImprovedLabel = "Melhorado", FixedLabel = "Corrigido", DateFormat = "d 'de' MMMM 'de' yyyy" };
    public static readonly ChangelogText Italian = new() { Tab = "Novità", NewLabel = "Nuovo", ImprovedLabel = "Migliorato", FixedLabel = "Risolto", DateFormat = "d MMMM yyyy" };
    /// <summary>
    /// Shares the plain "d MMMM yyyy" pattern with French, Italian, Dutch and Polish, so only the
    /// formatting culture changes the month names between them.
    /// </summary>
    public static readonly ChangelogText Turkish = new() { Tab = "Yenilikler", NewLabel = "Yeni", ImprovedLabel = "İyileştirildi", FixedLabel = "Düzeltildi", DateFormat = "d MMMM yyyy" };
    public static readonly ChangelogText Dutch = new() { Tab = "Wijzigingen", NewLabel = "Nieuw", ImprovedLabel = "Verbeterd", FixedLabel = "Opgelost", DateFormat = "d MMMM yyyy" };
    public static readonly ChangelogText Polish = new() { Tab = "Nowości", NewLabel = "Nowe", ImprovedLabel = "Ulepszone", FixedLabel = "Naprawione", DateFormat = "d MMMM yyyy" };
}
