/*
 * Supplies the labels and explanations for the visitor settings, one VisitorsText per language, in
 * the same twelve languages as TourText. Each table must set all eighteen required init-only
 * properties, so a missing string fails to compile instead of turning up as null at run time.
 * Several strings depend on one another. Most settings come as a short label plus a Detail
 * sentence, and ScreensDetail repeats the AcrossScreens label word for word so the user can find
 * the switch it names.
 */
namespace MeldaFen
{
    /// <summary>
    /// There is no constructor and no methods, so the object initializers below are the only way to
    /// build an instance. The required modifiers make each initializer list every property.
    /// </summary>
    public sealed class VisitorsText
{
    /// <summary>
    /// Visitors is a heading and VisitorsDetail its explanation. The detail says that a visitor
    /// switched off still comes when sent from the snowflake by the clock. TrainVisit and SendElves
    /// are the only send labels in this table.
    /// </summary>
    public required string Visitors { get; init; }
    public required string VisitorsDetail { get; init; }
    /// <summary>
    /// These four short names share one initializer line in every language. Snowmen holds the label
    /// for snowman fights, not for snowmen as such.
    /// </summary>
    public required string Santa { get; init; }
    public required string Snowmen { get; init; }
    public required string Yeti { get; init; }
    public required string Plough { get; init; }
    /// <summary>
    /// OftenVisitsDetail states its interval in prose: about every half hour while it snows,
    /// instead of every few hours. Nothing in this class ties those figures to anything else, so
    /// they are kept correct by hand in all twelve languages.
    /// </summary>
    public required string OftenVisits { get; init; }
    public required string OftenVisitsDetail { get; init; }
    /// <summary>
    /// Train is the name and TrainVisit the action label that sends it. Elves and SendElves follow
    /// the same name-and-action pattern.
    /// </summary>
    public required string Train { get; init; }
    public required string TrainVisit { get; init; }
    /// <summary>
    /// ThingsBehindWindowsDetail describes what the option does: the figures stay on the desktop
    /// under other apps and stand on the taskbar or the bottom of the screen.
    /// </summary>
    public required string ThingsBehindWindows { get; init; }
    public required string ThingsBehindWindowsDetail { get; init; }
    /// <summary>
    /// AcrossScreens appears verbatim inside ScreensDetail in every language. Renaming this label
    /// therefore means editing both strings of the same table.
    /// </summary>
    public required string AcrossScreens { get; init; }
    public required string AcrossScreensDetail { get; init; }
    /// <summary>
    /// ScreensDetail has no short label of its own. It covers three things: choosing screens for
    /// the weather, the rule that the main screen gets Santa's gift, and a pointer back to the
    /// AcrossScreens switch.
    /// </summary>
    public required string ScreensDetail { get; init; }
    /// <summary>
    /// WishTag is a single word in every table, e.g. Wish, Deseo, 소원, so it stays among the
    /// shortest strings in each.
    /// </summary>
    public required string WishTag { get; init; }
    public required string Elves { get; init; }
    public required string SendElves { get; init; }


    /// <summary>
    /// English is the only table whose ScreensDetail quotes no label. The AcrossScreens text
    /// appears as bare words inside the sentence: "Turn off Visitors travel across all screens".
    /// </summary>
    public static readonly VisitorsText English = new()
    {
        Visitors = "Visitors",
        VisitorsDetail = "Who comes by on their own. Turn one off and it only comes when you send it from the snowflake by the clock.",
        Santa = "Santa", Snowmen = "Snowman fights", Yeti = "The Yeti", Plough = "The snowplough",
        OftenVisits = "Frequent visitors",
        OftenVisitsDetail = "While it snows, Santa and the snowmen come by every half hour or so, not every few hours.",
        Train = "The train", TrainVisit = "Send train",
        ThingsBehindWindows = "Snowmen and trees behind windows",
        ThingsBehindWindowsDetail = "Snowmen, trees, Santa and the rest stay on your desktop, under your apps, and stand on the taskbar or the bottom of your screen.",
        AcrossScreens = "Visitors travel across all screens",
        AcrossScreensDetail = "Santa, the snowplough and the train go through every screen, top to bottom, and the fights take turns. Off, they stay on your main screen.",
        ScreensDetail = "Pick which screens get the weather. Your main screen gets Santa's gift. Turn off Visitors travel across all screens to keep everyone there.",
        WishTag = "Wish", Elves = "Elves building snowmen", SendElves = "Send elves",
    };

    /// <summary>
    /// ScreensDetail wraps the AcrossScreens label in corner brackets, as 「訪問者がすべての画面を回る」, matching
    /// the quoting style of the Japanese TourText.
    /// </summary>
    public static readonly VisitorsText Japanese = new()
    {
        Visitors = "訪問者",
        VisitorsDetail = "自分からやって来る訪問者です。オフにすると、時計の横の雪の結晶から呼んだときだけ来ます。",
        Santa = "サンタ", Snowmen = "雪だるまのケンカ", Yeti = "イエティ", Plough = "除雪車",
        OftenVisits = "よく遊びに来る",
        OftenVisitsDetail = "雪が降っている間、サンタと雪だるまが数時間おきではなく、30分ほどおきにやって来ます。",
        Train = "列車", TrainVisit = "列車を呼ぶ",
        ThingsBehindWindows = "雪だるまとツリーをウインドウの後ろに",
        ThingsBehindWindowsDetail = "雪だるまやツリー、サンタたちがアプリの下、デスクトップにとどまり、タスクバーか画面の下に立ちます。",
        AcrossScreens = "訪問者がすべての画面を回る",
        AcrossScreensDetail = "サンタや除雪車、列車が上の画面から順にすべての画面を通り、雪だるまのケンカは画面を順番に回ります。オフにするとメインの画面だけに来ます。",
        ScreensDetail = "天気を出す画面を選べます。サンタのプレゼントはメインの画面に届きます。みんなをメインの画面にとどめるには「訪問者がすべての画面を回る」をオフにしてください。",
        WishTag = "おねがい", Elves = "雪だるまを作るエルフ", SendElves = "エルフを呼ぶ",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label in «» guillemets. Santa stays untranslated, as
    /// in the Spanish TourText.
    /// </summary>
    public static readonly VisitorsText Spanish = new()
    {
        Visitors = "Visitas",
        VisitorsDetail = "Quién pasa por su cuenta. Si apagas uno, solo viene cuando lo envías desde el copo de nieve junto al reloj.",
        Santa = "Santa", Snowmen = "Peleas de muñecos de nieve", Yeti = "El Yeti", Plough = "El quitanieves",
        OftenVisits = "Visitas frecuentes",
        OftenVisitsDetail = "Mientras nieva, Santa y los muñecos de nieve pasan cada media hora más o menos, no cada pocas horas.",
        Train = "El tren", TrainVisit = "Enviar el tren",
        ThingsBehindWindows = "Muñecos y árboles detrás de las ventanas",
        ThingsBehindWindowsDetail = "Los muñecos de nieve, los árboles, Santa y los demás se quedan en tu escritorio, debajo de tus apps, sobre la barra de tareas o en la parte de abajo de tu pantalla.",
        AcrossScreens = "Las visitas recorren todas las pantallas",
        AcrossScreensDetail = "Santa, el quitanieves y el tren pasan por todas las pantallas, de arriba abajo, y las peleas se turnan. Si lo apagas, se quedan en la principal.",
        ScreensDetail = "Elige qué pantallas tienen clima. El regalo de Santa llega a la principal. Apaga «Las visitas recorren todas las pantallas» para que todos se queden ahí.",
        WishTag = "Deseo", Elves = "Elfos que hacen muñecos de nieve", SendElves = "Enviar elfos",
    };

    /// <summary>
    /// ScreensDetail uses German quotes „…“, which open low and close high. Like every curly quote
    /// in these strings, they need no escaping, while an ASCII double quote would end the C#
    /// literal.
    /// </summary>
    public static readonly VisitorsText German = new()
    {
        Visitors = "Besuch",
        VisitorsDetail = "Wer von selbst vorbeikommt. Schaltest du einen aus, kommt er nur noch, wenn du ihn über die Schneeflocke neben der Uhr schickst.",
        Santa = "Weihnachtsmann", Snowmen = "Schneemann-Kämpfe", Yeti = "Der Yeti", Plough = "Der Schneepflug",
        OftenVisits = "Öfter Besuch",
        OftenVisitsDetail = "Solange es schneit, kommen der Weihnachtsmann und die Schneemänner etwa jede halbe Stunde vorbei statt alle paar Stunden.",
        Train = "Der Zug", TrainVisit = "Zug schicken",
        ThingsBehindWindows = "Schneemänner und Bäume hinter Fenstern",
        ThingsBehindWindowsDetail = "Schneemänner, Bäume, der Weihnachtsmann und der Rest bleiben auf deinem Desktop, unter deinen Apps, und stehen auf der Taskleiste oder unten auf deinem Bildschirm.",
        AcrossScreens = "Besuch zieht über alle Bildschirme",
        AcrossScreensDetail = "Weihnachtsmann, Schneepflug und Zug ziehen über jeden Bildschirm, von oben nach unten, und die Schneeballschlachten wechseln sich ab. Aus: Alle bleiben auf dem Hauptbildschirm.",
        ScreensDetail = "Wähl, welche Bildschirme Wetter bekommen. Auf deinen Hauptbildschirm kommt das Geschenk vom Weihnachtsmann. Schalt „Besuch zieht über alle Bildschirme“ aus, damit alle dort bleiben.",
        WishTag = "Wunsch", Elves = "Elfen, die Schneemänner bauen", SendElves = "Elfen schicken",
    };

    /// <summary>
    /// French typography puts spaces inside the guillemets, « … », around the quoted AcrossScreens
    /// label. Keep them when the label changes. Santa here includes the article, Le Père Noël.
    /// </summary>
    public static readonly VisitorsText French = new()
    {
        Visitors = "Visiteurs",
        VisitorsDetail = "Qui passe de lui-même. Désactive-en un et il ne vient plus que quand tu l'envoies depuis le flocon à côté de l'horloge.",
        Santa = "Le Père Noël", Snowmen = "Combats de bonshommes de neige", Yeti = "Le Yéti", Plough = "Le chasse-neige",
        OftenVisits = "Visites fréquentes",
        OftenVisitsDetail = "Tant qu'il neige, le Père Noël et les bonshommes de neige passent à peu près toutes les demi-heures, plutôt que toutes les deux ou trois heures.",
        Train = "Le train", TrainVisit = "Envoyer le train",
        ThingsBehindWindows = "Bonshommes et sapins derrière les fenêtres",
        ThingsBehindWindowsDetail = "Les bonshommes de neige, les sapins, le Père Noël et les autres restent sur ton bureau, sous tes apps, posés sur la barre des tâches ou en bas de ton écran.",
        AcrossScreens = "Les visiteurs traversent tous les écrans",
        AcrossScreensDetail = "Le Père Noël, le chasse-neige et le train passent par chaque écran, de haut en bas, et les batailles changent d'écran à chaque fois. Désactivé, ils restent sur ton écran principal.",
        ScreensDetail = "Choisis quels écrans ont la météo. Ton écran principal reçoit le cadeau du Père Noël. Désactive « Les visiteurs traversent tous les écrans » pour garder tout le monde dessus.",
        WishTag = "Vœu", Elves = "Lutins qui font des bonshommes de neige", SendElves = "Envoyer les lutins",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label with single curly quotes ‘…’. The label ends in
    /// 지나가기, so the object particle 를 follows it, and a new label may need that particle rechecked.
    /// </summary>
    public static readonly VisitorsText Korean = new()
    {
        Visitors = "손님",
        VisitorsDetail = "알아서 찾아오는 손님이에요. 끄면 시계 옆 눈송이에서 보낼 때만 와요.",
        Santa = "산타", Snowmen = "눈사람 싸움", Yeti = "예티", Plough = "제설차",
        OftenVisits = "자주 놀러 오기",
        OftenVisitsDetail = "눈이 오는 동안 산타와 눈사람이 몇 시간마다가 아니라 30분쯤마다 찾아와요.",
        Train = "기차", TrainVisit = "기차 보내기",
        ThingsBehindWindows = "눈사람과 트리를 윈도우 뒤에",
        ThingsBehindWindowsDetail = "눈사람, 트리, 산타와 친구들이 앱 아래 바탕 화면에 머물고, 작업 표시줄이나 화면 아래쪽에 서 있어요.",
        AcrossScreens = "손님이 모든 화면을 지나가기",
        AcrossScreensDetail = "산타, 제설차, 기차가 위에서 아래로 모든 화면을 지나가고, 눈싸움은 화면을 돌아가며 해요. 끄면 주 화면에만 와요.",
        ScreensDetail = "날씨를 보여 줄 화면을 고르세요. 산타의 선물은 주 화면에 와요. 모두 주 화면에 두려면 ‘손님이 모든 화면을 지나가기’를 끄세요.",
        WishTag = "소원", Elves = "눈사람 만드는 요정", SendElves = "요정 보내기",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label in «» guillemets. The text uses informal ты
    /// forms, as in the Russian TourText.
    /// </summary>
    public static readonly VisitorsText Russian = new()
    {
        Visitors = "Гости",
        VisitorsDetail = "Кто приходит сам. Если выключить кого-то, он придёт, только когда позовёшь его через снежинку возле часов.",
        Santa = "Санта", Snowmen = "Драки снеговиков", Yeti = "Йети", Plough = "Снегоуборщик",
        OftenVisits = "Частые гости",
        OftenVisitsDetail = "Пока идёт снег, Санта и снеговики заходят примерно раз в полчаса, а не раз в несколько часов.",
        Train = "Поезд", TrainVisit = "Позвать поезд",
        ThingsBehindWindows = "Снеговики и ёлки за окнами",
        ThingsBehindWindowsDetail = "Снеговики, ёлки, Санта и остальные остаются на рабочем столе, под приложениями, и стоят на панели задач или внизу экрана.",
        AcrossScreens = "Гости проходят по всем экранам",
        AcrossScreensDetail = "Санта, снегоуборщик и поезд проходят по каждому экрану, сверху вниз, а драки по очереди бывают на разных экранах. Если выключить, все остаются на главном.",
        ScreensDetail = "Выбери, на каких экранах будет погода. Подарок Санты появляется на главном. Выключи «Гости проходят по всем экранам», чтобы все оставались там.",
        WishTag = "Желание", Elves = "Эльфы лепят снеговиков", SendElves = "Позвать эльфов",
    };

    /// <summary>
    /// Uses European Portuguese terms (comboio, ecrãs, Pai Natal) and quotes the AcrossScreens
    /// label in «» guillemets.
    /// </summary>
    public static readonly VisitorsText Portuguese = new()
    {
        Visitors = "Visitas",
        VisitorsDetail = "Quem aparece por iniciativa própria. Desliga um e ele só vem quando o enviares a partir do floco de neve junto ao relógio.",
        Santa = "Pai Natal", Snowmen = "Lutas de bonecos de neve", Yeti = "O Yeti", Plough = "O limpa-neve",
        OftenVisits = "Visitas frequentes",
        OftenVisitsDetail = "Enquanto neva, o Pai Natal e os bonecos de neve aparecem mais ou menos de meia em meia hora, em vez de só de tantas em tantas horas.",
        Train = "O comboio", TrainVisit = "Enviar comboio",
        ThingsBehindWindows = "Bonecos e árvores atrás das janelas",
        ThingsBehindWindowsDetail = "Os bonecos de neve, as árvores, o Pai Natal e o resto ficam no ambiente de trabalho, por baixo das apps, em cima da barra de tarefas ou na parte de baixo do ecrã.",
        AcrossScreens = "As visitas passam por todos os ecrãs",
        AcrossScreensDetail = "O Pai Natal, o limpa-neve e o comboio passam por todos os ecrãs, de cima para baixo, e as lutas vão alternando. Desligado, ficam no principal.",
        ScreensDetail = "Escolhe que ecrãs recebem o efeito. O presente do Pai Natal vai para o principal. Desliga «As visitas passam por todos os ecrãs» para manter todos lá.",
        WishTag = "Desejo", Elves = "Duendes que fazem bonecos de neve", SendElves = "Enviar duendes",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label in «» guillemets. Santa here is Babbo Natale,
    /// as in the Italian TourText.
    /// </summary>
    public static readonly VisitorsText Italian = new()
    {
        Visitors = "Visitatori",
        VisitorsDetail = "Chi passa da solo. Spegnine uno e arriva solo quando lo mandi tu dal fiocco di neve accanto all'orologio.",
        Santa = "Babbo Natale", Snowmen = "Battaglie tra pupazzi", Yeti = "Lo Yeti", Plough = "Lo spazzaneve",
        OftenVisits = "Visite frequenti",
        OftenVisitsDetail = "Mentre nevica, Babbo Natale e i pupazzi di neve passano più o meno ogni mezz'ora, non ogni qualche ora.",
        Train = "Il treno", TrainVisit = "Manda il treno",
        ThingsBehindWindows = "Pupazzi e alberi dietro le finestre",
        ThingsBehindWindowsDetail = "I pupazzi di neve, gli alberi, Babbo Natale e gli altri restano sul desktop, sotto le tue app, e stanno sulla barra delle applicazioni o in fondo allo schermo.",
        AcrossScreens = "I visitatori attraversano tutti gli schermi",
        AcrossScreensDetail = "Babbo Natale, lo spazzaneve e il treno passano su ogni schermo, dall'alto in basso, e le battaglie si alternano. Se lo spegni, restano su quello principale.",
        ScreensDetail = "Scegli quali schermi hanno il meteo. Il regalo di Babbo Natale arriva su quello principale. Spegni «I visitatori attraversano tutti gli schermi» per tenerli tutti lì.",
        WishTag = "Desiderio", Elves = "Elfi che fanno pupazzi di neve", SendElves = "Manda gli elfi",
    };

    /// <summary>
    /// The quoted AcrossScreens label in ScreensDetail takes the accusative suffix i directly after
    /// the closing quote, as “…”i. If the label's last vowel changes, vowel harmony may require a
    /// different suffix.
    /// </summary>
    public static readonly VisitorsText Turkish = new()
    {
        Visitors = "Ziyaretçiler",
        VisitorsDetail = "Kendiliğinden gelenler. Birini kapatırsan sadece saatin yanındaki kar tanesinden gönderdiğinde gelir.",
        Santa = "Noel Baba", Snowmen = "Kardan adam kavgaları", Yeti = "Yeti", Plough = "Kar küreme aracı",
        OftenVisits = "Sık ziyaretçiler",
        OftenVisitsDetail = "Kar yağarken Noel Baba ve kardan adamlar birkaç saatte bir değil, yarım saatte bir uğrar.",
        Train = "Tren", TrainVisit = "Tren gönder",
        ThingsBehindWindows = "Kardan adamlar ve ağaçlar pencerelerin arkasında",
        ThingsBehindWindowsDetail = "Kardan adamlar, ağaçlar, Noel Baba ve diğerleri masaüstünde, uygulamalarının altında kalır; görev çubuğunda ya da ekranının altında durur.",
        AcrossScreens = "Ziyaretçiler tüm ekranlardan geçsin",
        AcrossScreensDetail = "Noel Baba, kar küreme aracı ve tren yukarıdan aşağıya her ekrandan geçer, kavgalar da sırayla ekranlara gelir. Kapalıyken hepsi ana ekranında kalır.",
        ScreensDetail = "Havanın hangi ekranlara geleceğini seç. Noel Baba'nın hediyesi ana ekranına gelir. Herkesin orada kalması için “Ziyaretçiler tüm ekranlardan geçsin”i kapat.",
        WishTag = "Dilek", Elves = "Kardan adam yapan elfler", SendElves = "Elfleri gönder",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label in curly double quotes “…”. The unlock wording
    /// in the Dutch TourText uses no quotes at all.
    /// </summary>
    public static readonly VisitorsText Dutch = new()
    {
        Visitors = "Bezoekers",
        VisitorsDetail = "Wie er uit zichzelf langskomt. Zet er een uit en hij komt alleen nog als je hem stuurt via het sneeuwvlokje naast de klok.",
        Santa = "De Kerstman", Snowmen = "Vechtende sneeuwpoppen", Yeti = "De Yeti", Plough = "De sneeuwschuiver",
        OftenVisits = "Vaker bezoek",
        OftenVisitsDetail = "Als het sneeuwt, komen de Kerstman en de sneeuwpoppen ongeveer elk halfuur langs in plaats van om de paar uur.",
        Train = "De trein", TrainVisit = "Stuur de trein",
        ThingsBehindWindows = "Sneeuwpoppen en bomen achter vensters",
        ThingsBehindWindowsDetail = "Sneeuwpoppen, bomen, de Kerstman en de rest blijven op je bureaublad, onder je apps, en staan op de taakbalk of onderaan je scherm.",
        AcrossScreens = "Bezoekers reizen over alle schermen",
        AcrossScreensDetail = "De Kerstman, de sneeuwschuiver en de trein gaan over elk scherm, van boven naar beneden, en de gevechten wisselen elkaar af. Uit: ze blijven op je hoofdscherm.",
        ScreensDetail = "Kies welke schermen het weer krijgen. Je hoofdscherm krijgt het cadeau van de Kerstman. Zet “Bezoekers reizen over alle schermen” uit om iedereen daar te houden.",
        WishTag = "Wens", Elves = "Elfen die sneeuwpoppen bouwen", SendElves = "Stuur de elfen",
    };

    /// <summary>
    /// ScreensDetail quotes the AcrossScreens label with Polish quotes „…”, the same style the
    /// Polish TourText uses for its button name.
    /// </summary>
    public static readonly VisitorsText Polish = new()
    {
        Visitors = "Goście",
        VisitorsDetail = "Kto wpada sam z siebie. Gdy kogoś wyłączysz, pojawi się tylko wtedy, kiedy wyślesz go z menu śnieżynki obok zegara.",
        Santa = "Mikołaj", Snowmen = "Bitwy bałwanów", Yeti = "Yeti", Plough = "Pług śnieżny",
        OftenVisits = "Częste wizyty",
        OftenVisitsDetail = "Kiedy pada śnieg, Mikołaj i bałwany wpadają mniej więcej co pół godziny, a nie co kilka godzin.",
        Train = "Pociąg", TrainVisit = "Wyślij pociąg",
        ThingsBehindWindows = "Bałwany i choinki za oknami",
        ThingsBehindWindowsDetail = "Bałwany, choinki, Mikołaj i reszta zostają na pulpicie, pod twoimi aplikacjami, i stoją na pasku zadań albo na dole ekranu.",
        AcrossScreens = "Goście przechodzą przez wszystkie ekrany",
        AcrossScreensDetail = "Mikołaj, pług śnieżny i pociąg przejeżdżają przez każdy ekran, od góry do dołu, a bitwy odbywają się po kolei na różnych ekranach. Wyłączone: zostają na głównym.",
        ScreensDetail = "Wybierz, na których ekranach ma być pogoda. Prezent od Mikołaja trafia na główny. Wyłącz „Goście przechodzą przez wszystkie ekrany”, żeby wszyscy zostali na nim.",
        WishTag = "Życzenie", Elves = "Elfy lepiące bałwany", SendElves = "Wyślij elfy",
    };
}
}
