/*
 * Holds the user-facing text for the welcome tour and for the messages shown after a key is
 * checked, as one TourText per language. Every property is required and init-only, so each static
 * table is filled completely in its own initializer and its strings cannot be reassigned
 * afterwards. Nothing here selects a language: each table is reached through its own public static
 * field. All twelve tables carry the same ten strings.
 */
namespace MeldaFen;

/// <summary>The four points of the welcome tour and the key check messages, one instance per language.</summary>
public sealed class TourText
{
    /// <summary>
    /// The tour's four points each come as a Title and a Line property. Because every property is
    /// `required`, the compiler rejects any initializer below that leaves one out, so a new
    /// property forces all twelve languages to supply it before the code builds.
    /// </summary>
    public required string DressTitle { get; init; }
    public required string DressLine { get; init; }
    public required string TrainTitle { get; init; }
    public required string TrainLine { get; init; }
    public required string YetiTitle { get; init; }
    public required string YetiLine { get; init; }
    public required string SantaTitle { get; init; }
    public required string SantaLine { get; init; }
    /// <summary>
    /// KeyLooksRight and NotAKey are the messages for a key that passes and a key that fails. Each
    /// one quotes an on-screen button label or the key prefix in the user's language, so that
    /// wording has to stay in step with what the user actually sees.
    /// </summary>
    public required string KeyLooksRight { get; init; }
    /// <summary>
    /// Every language spells the prefix MELDAFEN- literally and leaves it untranslated inside this
    /// sentence. If the prefix ever changes, all twelve NotAKey strings need the same edit.
    /// </summary>
    public required string NotAKey { get; init; }

    /// <summary>
    /// `static readonly` stops the field from being pointed at another instance, and the init-only
    /// properties stop the strings inside from being replaced. Code that shares these instances
    /// therefore cannot change the text another caller reads.
    /// </summary>
    public static readonly TourText English = new()
    {
        DressTitle = "Decorate your snowman and tree",
        DressLine = "Hats, scarves, lights and baubles. Click one on your desktop and make it yours.",
        TrainTitle = "Send gifts to your friends",
        TrainLine = "Build a snowman or a tree, click it, and the train takes it to them.",
        YetiTitle = "Watch out for the Yeti",
        YetiLine = "The Yeti comes for snowmen. Drag yours away before it gets there.",
        SantaTitle = "Wait for Santa",
        SantaLine = "Santa drops one gift a day on the taskbar or the bottom of your screen. Click it.",
        KeyLooksRight = "That's a MeldaFen key. Press Unlock.",
        NotAKey = "That doesn't look like a MeldaFen key. It starts with MELDAFEN-.",
    };

    /// <summary>
    /// Button names and the prefix are set off with Japanese corner brackets 「」 rather than Latin
    /// quotes, e.g. 「ロック解除」. Keep that style when editing.
    /// </summary>
    public static readonly TourText Japanese = new()
    {
        DressTitle = "雪だるまとツリーを飾ろう",
        DressLine = "帽子にマフラー、ライトにオーナメント。デスクトップの雪だるまやツリーをクリックして、自分好みに。",
        TrainTitle = "友だちにプレゼントを送ろう",
        TrainLine = "雪だるまかツリーを作ってクリック。列車が友だちまで運びます。",
        YetiTitle = "イエティに気をつけて",
        YetiLine = "イエティは雪だるまをねらってやってきます。たどり着く前に、ドラッグして逃がしてあげてください。",
        SantaTitle = "サンタを待とう",
        SantaLine = "サンタが1日にひとつ、タスクバーか画面の下にプレゼントを置いていきます。クリックして開けてください。",
        KeyLooksRight = "KoiArtのキーです。「ロック解除」を押してください。",
        NotAKey = "KoiArtのキーではないようです。キーは「MELDAFEN-」から始まります。",
    };

    /// <summary>
    /// Uses the informal tú throughout (Decora, Haz clic, Pulsa). The name Santa is kept
    /// untranslated, matching the Santa label in the Spanish VisitorsText.
    /// </summary>
    public static readonly TourText Spanish = new()
    {
        DressTitle = "Decora tu muñeco de nieve y tu árbol",
        DressLine = "Gorros, bufandas, luces y bolas. Haz clic en uno en tu escritorio y ponlo a tu gusto.",
        TrainTitle = "Envía regalos a tus amigos",
        TrainLine = "Haz un muñeco de nieve o un árbol, haz clic en él y el tren se lo lleva.",
        YetiTitle = "Cuidado con el Yeti",
        YetiLine = "El Yeti viene por los muñecos de nieve. Arrastra el tuyo lejos antes de que llegue.",
        SantaTitle = "Espera a Santa",
        SantaLine = "Santa deja un regalo al día en la barra de tareas o en la parte de abajo de tu pantalla. Haz clic en él.",
        KeyLooksRight = "Es una clave de MeldaFen. Pulsa Desbloquear.",
        NotAKey = "Eso no parece una clave de MeldaFen. Empieza con MELDAFEN-.",
    };

    /// <summary>
    /// Uses informal du forms (Schmück, Klick). Weihnachtsmann here matches the Santa label in the
    /// German VisitorsText.
    /// </summary>
    public static readonly TourText German = new()
    {
        DressTitle = "Schmück deinen Schneemann und Baum",
        DressLine = "Mützen, Schals, Lichter und Kugeln. Klick auf deinem Schreibtisch einen Schneemann oder Baum an und mach ihn zu deinem.",
        TrainTitle = "Schick deinen Freunden Geschenke",
        TrainLine = "Bau einen Schneemann oder einen Baum, klick drauf, und der Zug bringt ihn hin.",
        YetiTitle = "Achtung, der Yeti",
        YetiLine = "Der Yeti hat es auf Schneemänner abgesehen. Zieh deinen weg, bevor er da ist.",
        SantaTitle = "Warte auf den Weihnachtsmann",
        SantaLine = "Der Weihnachtsmann lässt jeden Tag ein Geschenk auf die Taskleiste oder unten auf deinen Bildschirm fallen. Klick drauf.",
        KeyLooksRight = "Das ist ein MeldaFen-Schlüssel. Klick auf Entsperren.",
        NotAKey = "Das sieht nicht nach einem MeldaFen-Schlüssel aus. Er beginnt mit MELDAFEN-.",
    };

    /// <summary>
    /// Addresses the user with tu. The apostrophes in l'un, s'en and C'est are plain ASCII inside a
    /// C# double-quoted string, so they need no escaping.
    /// </summary>
    public static readonly TourText French = new()
    {
        DressTitle = "Décore ton bonhomme de neige et ton sapin",
        DressLine = "Bonnets, écharpes, guirlandes et boules. Clique sur l'un d'eux sur ton bureau et rends-le unique.",
        TrainTitle = "Envoie des cadeaux à tes amis",
        TrainLine = "Fais un bonhomme de neige ou un sapin, clique dessus, et le train le leur apporte.",
        YetiTitle = "Attention au Yéti",
        YetiLine = "Le Yéti s'en prend aux bonshommes de neige. Éloigne le tien avant qu'il arrive.",
        SantaTitle = "Attends le Père Noël",
        SantaLine = "Le Père Noël dépose un cadeau par jour sur la barre des tâches ou en bas de ton écran. Clique dessus.",
        KeyLooksRight = "C'est une clé MeldaFen. Clique sur Déverrouiller.",
        NotAKey = "Ça ne ressemble pas à une clé MeldaFen. Elle commence par MELDAFEN-.",
    };

    /// <summary>
    /// Written in the polite -요 style. The particle 로 follows MELDAFEN- directly, and Korean picks
    /// 로 or 으로 from the sound that comes before it, so a new prefix may need this particle
    /// rechecked.
    /// </summary>
    public static readonly TourText Korean = new()
    {
        DressTitle = "눈사람과 트리를 꾸며 보세요",
        DressLine = "모자, 목도리, 전구, 오너먼트까지. 데스크탑의 눈사람이나 트리를 클릭해서 나만의 스타일로 꾸며요.",
        TrainTitle = "친구에게 선물을 보내세요",
        TrainLine = "눈사람이나 트리를 만들고 클릭하면 기차가 친구에게 가져다줘요.",
        YetiTitle = "예티를 조심하세요",
        YetiLine = "예티가 눈사람을 노리고 와요. 예티가 오기 전에 눈사람을 드래그해서 피하세요.",
        SantaTitle = "산타를 기다려요",
        SantaLine = "산타가 하루에 한 번 작업 표시줄이나 화면 아래쪽에 선물을 떨어뜨려요. 클릭해 보세요.",
        KeyLooksRight = "MeldaFen 키가 맞아요. 잠금 해제를 눌러 주세요.",
        NotAKey = "MeldaFen 키가 아닌 것 같아요. 키는 MELDAFEN-로 시작해요.",
    };

    /// <summary>
    /// Uses informal ты and writes ё explicitly (ёлку, отвезёт). The button name sits in «»
    /// guillemets.
    /// </summary>
    public static readonly TourText Russian = new()
    {
        DressTitle = "Укрась снеговика и ёлку",
        DressLine = "Шапки, шарфы, гирлянды и шары. Кликни на снеговика или ёлку на рабочем столе и наряди их на свой вкус.",
        TrainTitle = "Отправляй друзьям подарки",
        TrainLine = "Слепи снеговика или вырасти ёлку, нажми — и поезд отвезёт подарок.",
        YetiTitle = "Осторожно, йети",
        YetiLine = "Йети охотится на снеговиков. Оттащи своего, пока он не добрался.",
        SantaTitle = "Жди Санту",
        SantaLine = "Санта раз в день роняет подарок на панель задач или вниз экрана. Нажми на него.",
        KeyLooksRight = "Это ключ MeldaFen. Нажми «Активировать».",
        NotAKey = "Не похоже на ключ MeldaFen. Он начинается с MELDAFEN-.",
    };

    /// <summary>
    /// Uses European Portuguese vocabulary (comboio, ecrã, ambiente de trabalho, Pai Natal), the
    /// same terms the Portuguese VisitorsText uses.
    /// </summary>
    public static readonly TourText Portuguese = new()
    {
        DressTitle = "Decora o teu boneco de neve e a tua árvore",
        DressLine = "Chapéus, cachecóis, luzes e bolas. Clica num deles no ambiente de trabalho e dá-lhe o teu toque.",
        TrainTitle = "Envia presentes aos teus amigos",
        TrainLine = "Faz um boneco de neve ou uma árvore, clica em cima e o comboio leva o presente até eles.",
        YetiTitle = "Cuidado com o Yeti",
        YetiLine = "O Yeti anda atrás dos bonecos de neve. Arrasta o teu para longe antes que ele chegue.",
        SantaTitle = "Espera pelo Pai Natal",
        SantaLine = "O Pai Natal deixa um presente por dia na barra de tarefas ou na parte de baixo do ecrã. Clica nele.",
        KeyLooksRight = "É uma chave do MeldaFen. Carrega em Desbloquear.",
        NotAKey = "Isto não parece uma chave do MeldaFen. Começa por MELDAFEN-.",
    };

    /// <summary>
    /// Informal tu forms (Cliccalo, Premi). The button name Sblocca is written without quotation
    /// marks.
    /// </summary>
    public static readonly TourText Italian = new()
    {
        DressTitle = "Decora il tuo pupazzo di neve e l'albero",
        DressLine = "Cappelli, sciarpe, lucine e palline. Cliccane uno sul desktop e rendilo tuo.",
        TrainTitle = "Manda regali ai tuoi amici",
        TrainLine = "Fai un pupazzo di neve o un albero, cliccalo, e il trenino glielo porta.",
        YetiTitle = "Attento allo Yeti",
        YetiLine = "Lo Yeti dà la caccia ai pupazzi di neve. Trascina via il tuo prima che arrivi.",
        SantaTitle = "Aspetta Babbo Natale",
        SantaLine = "Babbo Natale lascia un regalo al giorno sulla barra delle applicazioni o in fondo allo schermo. Cliccalo.",
        KeyLooksRight = "È una chiave MeldaFen. Premi Sblocca.",
        NotAKey = "Non sembra una chiave MeldaFen. Inizia con MELDAFEN-.",
    };

    /// <summary>
    /// Turkish proper nouns and quoted labels take their case suffix after an apostrophe (Yeti'ye,
    /// Noel Baba'yı, Kilidi aç'a). Renaming one means working the suffix out again by vowel
    /// harmony; for example, Yeti plus the dative gives Yeti'ye.
    /// </summary>
    public static readonly TourText Turkish = new()
    {
        DressTitle = "Kardan adamını ve ağacını süsle",
        DressLine = "Şapkalar, atkılar, ışıklar ve süs topları. Masaüstünde birine tıkla ve kendine göre süsle.",
        TrainTitle = "Arkadaşlarına hediye gönder",
        TrainLine = "Bir kardan adam yap ya da ağaç dik, ona tıkla, tren onu arkadaşına götürsün.",
        YetiTitle = "Yeti'ye dikkat",
        YetiLine = "Yeti kardan adamların peşinde. O gelmeden kendininkini sürükleyip kaçır.",
        SantaTitle = "Noel Baba'yı bekle",
        SantaLine = "Noel Baba her gün görev çubuğuna ya da ekranının altına bir hediye bırakır. Tıkla ve aç.",
        KeyLooksRight = "Bu bir MeldaFen anahtarı. Kilidi aç'a bas.",
        NotAKey = "Bu bir MeldaFen anahtarına benzemiyor. MELDAFEN- ile başlar.",
    };

    /// <summary>
    /// Informal je/jouw forms. As in English, the button name Ontgrendel is written without
    /// quotation marks.
    /// </summary>
    public static readonly TourText Dutch = new()
    {
        DressTitle = "Versier je sneeuwpop en boom",
        DressLine = "Mutsen, sjaals, lichtjes en kerstballen. Klik op je bureaublad op een sneeuwpop of boom en maak hem helemaal van jou.",
        TrainTitle = "Stuur je vrienden cadeautjes",
        TrainLine = "Bouw een sneeuwpop of zet een boom neer, klik erop en de trein brengt hem naar ze toe.",
        YetiTitle = "Pas op voor de Yeti",
        YetiLine = "De Yeti heeft het op sneeuwpoppen gemunt. Sleep de jouwe weg voordat hij er is.",
        SantaTitle = "Wacht op de Kerstman",
        SantaLine = "De Kerstman laat elke dag één cadeautje vallen op de taakbalk of onderaan je scherm. Klik erop.",
        KeyLooksRight = "Dat is een MeldaFen-sleutel. Klik op Ontgrendel.",
        NotAKey = "Dat lijkt geen MeldaFen-sleutel. Die begint met MELDAFEN-.",
    };

    /// <summary>
    /// Polish quotation marks „…” surround the button name. The closing ” is a typographic
    /// character, so the C# literal still ends only at the ASCII quote after the period.
    /// </summary>
    public static readonly TourText Polish = new()
    {
        DressTitle = "Udekoruj bałwana i choinkę",
        DressLine = "Czapki, szaliki, lampki i bombki. Kliknij bałwana albo choinkę na pulpicie i ubierz po swojemu.",
        TrainTitle = "Wysyłaj prezenty znajomym",
        TrainLine = "Ulep bałwana albo postaw choinkę, kliknij, a pociąg dowiezie prezent.",
        YetiTitle = "Uwaga na Yeti",
        YetiLine = "Yeti poluje na bałwany. Przeciągnij swojego w bezpieczne miejsce, zanim Yeti do niego dotrze.",
        SantaTitle = "Czekaj na Mikołaja",
        SantaLine = "Mikołaj zostawia jeden prezent dziennie na pasku zadań albo na dole ekranu. Kliknij go.",
        KeyLooksRight = "To klucz MeldaFen. Kliknij „Odblokuj”.",
        NotAKey = "To nie wygląda na klucz MeldaFen. Klucz zaczyna się od MELDAFEN-.",
    };
}
