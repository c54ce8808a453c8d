/*
 * Holds the user-facing text for a desktop decoration menu, as twelve immutable language instances
 * built once as static readonly fields with object initializers. Each property is required and
 * init-only, so a new language must set all nine of them in its initializer or it will not
 * compile, and none can be reassigned afterwards. Most members are plain strings. Count is a
 * function, so each language decides where its two numbers and words go. Names maps item ids to
 * display names, and every instance here lists the same twenty ids, so adding an item means adding
 * its id to all twelve dictionaries.
 */
#nullable enable

using System;
using System.Collections.Generic;

namespace MeldaFen;

// The words for the Deck menu. One instance per language.
public sealed class DecorText
{
    /// <summary>
    /// Label text only; every language gives one short verb or word, such as "Decorate" or "飾る",
    /// with no placeholders to fill.
    /// </summary>
    public required string Button { get; init; }
    /// <summary>
    /// Heading for the menu, as a full short phrase; like Button it takes no arguments.
    /// </summary>
    public required string Title { get; init; }
    /// <summary>
    /// Longer usage text covering three actions: placing an item behind windows, dragging it,
    /// stretching the lights by their ends, and pressing × to remove one. Each instance builds it
    /// from several literals joined with +, and no separator is added, so every piece except the
    /// last must end with its own space where the language uses spaces.
    /// </summary>
    public required string Line { get; init; }
    /// <summary>
    /// Called with the current count first and the limit second, and it returns them formatted in
    /// that language's order. For example, English (3, 10) gives "3 of 10 up", Korean gives "10개 중
    /// 3개" with the limit first, and Polish gives "Na ekranie: 3 z 10" with a label first. The
    /// delegate does no checking, so a count above the limit, zero or a negative value is printed
    /// exactly as passed.
    /// </summary>
    public required Func<int, int, string> Count { get; init; }
    /// <summary>
    /// Message saying the screen holds enough and one item must come down before more can go up. It
    /// carries no number, so unlike Count it needs no arguments.
    /// </summary>
    public required string Full { get; init; }
    /// <summary>
    /// Plural action covering every placed item, kept apart from TakeDown because several languages
    /// word the two differently, for example "Tout enlever" against "Enlever".
    /// </summary>
    public required string TakeAllDown { get; init; }
    /// <summary>
    /// Single-item form of the removal action, matching the × described in Line.
    /// </summary>
    public required string TakeDown { get; init; }

    /// <summary>
    /// The tree's display name is kept outside Names, so it has no id key, and a lookup in Names
    /// will not find it.
    /// </summary>
    public required string Tree { get; init; }
    /// <summary>
    /// Describes the tree entry. In every language it says the snow gets switched on when it is not
    /// already snowing, so the text describes a side effect beyond placing the item.
    /// </summary>
    public required string TreeLine { get; init; }

    // Every item's name, keyed by id.
    public required Dictionary<string, string> Names { get; init; }

    /// <summary>
    /// Reference set of ids for the other instances. Dictionary lookups use the default ordinal,
    /// case-sensitive comparer, so "redBauble" and "RedBauble" are different keys, and indexing
    /// with an id missing from Names throws KeyNotFoundException. Because init-only fixes only the
    /// reference, the dictionary entries themselves can still be changed, and any change is seen by
    /// everyone who uses this shared instance.
    /// </summary>
    public static readonly DecorText English = new()
    {
        Button = "Decorate",
        Title = "Deck your screen",
        Line =
            "Pick something and it lands on your desktop, behind your windows. " +
            "Drag it anywhere, pull the ends of the lights to stretch them, " +
            "and press × to take one down.",
        Count = (count, most) => $"{count} of {most} up",
        Full = "That's plenty for one screen. Take one down to add more.",
        TakeAllDown = "Take all down",
        TakeDown = "Take down",
        Tree = "Christmas tree",
        TreeLine = "Plant one in the snow and dress it up. If it isn't snowing, the snow turns on.",
        Names = new()
        {
            ["lights"] = "Lights", ["candle"] = "Candle", ["redBauble"] = "Red bauble",
            ["goldBauble"] = "Gold bauble", ["star"] = "Star", ["wreath"] = "Wreath",
            ["stocking"] = "Stocking", ["candyCane"] = "Candy cane", ["gift"] = "Gift",
            ["bells"] = "Bells", ["gingerbread"] = "Gingerbread", ["holly"] = "Holly",
            ["santaHat"] = "Santa hat", ["snowGlobe"] = "Snow globe", ["cocoa"] = "Cocoa",
            ["boat"] = "Boat", ["campfire"] = "Campfire", ["reindeer"] = "Reindeer",
            ["greenGift"] = "Green gift", ["penguin"] = "Penguin",
        },
    };

    /// <summary>
    /// Japanese text has no spaces between sentences, so the Line pieces join directly. Count uses
    /// a slash with a counter after the limit, for example (3, 10) gives "3/10個".
    /// </summary>
    public static readonly DecorText Japanese = new()
    {
        Button = "飾る",
        Title = "画面を飾ろう",
        Line =
            "選ぶとウインドウの後ろのデスクトップに飾られます。" +
            "好きな場所にドラッグでき、ライトは端を引っぱると伸ばせます。" +
            "×を押すと外せます。",
        Count = (count, most) => $"{count}/{most}個",
        Full = "1つの画面にはこれで十分。どれかを外すとまた飾れます。",
        TakeAllDown = "全部外す",
        TakeDown = "外す",
        Tree = "クリスマスツリー",
        TreeLine = "雪の中に植えて飾りつけできます。雪が降っていなければ、雪がオンになります。",
        Names = new()
        {
            ["lights"] = "ライト", ["candle"] = "キャンドル", ["redBauble"] = "赤いオーナメント",
            ["goldBauble"] = "金のオーナメント", ["star"] = "星", ["wreath"] = "リース",
            ["stocking"] = "靴下", ["candyCane"] = "キャンディケイン", ["gift"] = "プレゼント",
            ["bells"] = "ベル", ["gingerbread"] = "ジンジャーブレッド", ["holly"] = "ヒイラギ",
            ["santaHat"] = "サンタ帽", ["snowGlobe"] = "スノードーム", ["cocoa"] = "ココア",
            ["boat"] = "ボート", ["campfire"] = "たき火", ["reindeer"] = "トナカイ",
            ["greenGift"] = "緑のプレゼント", ["penguin"] = "ペンギン",
        },
    };

    /// <summary>
    /// Spanish Count has no trailing word, so (3, 10) gives just "3 de 10". Its Button string is
    /// the same text as the Portuguese one, but the two instances are separate objects.
    /// </summary>
    public static readonly DecorText Spanish = new()
    {
        Button = "Decorar",
        Title = "Decora tu pantalla",
        Line =
            "Elige algo y aparece en tu escritorio, detrás de las ventanas. " +
            "Arrástralo a donde quieras, tira de los extremos de las luces " +
            "para estirarlas y pulsa × para quitar uno.",
        Count = (count, most) => $"{count} de {most}",
        Full = "Ya es bastante para una pantalla. Quita uno para añadir más.",
        TakeAllDown = "Quitar todo",
        TakeDown = "Quitar",
        Tree = "Árbol de Navidad",
        TreeLine = "Planta uno en la nieve y decóralo. Si no está nevando, se activa la nieve.",
        Names = new()
        {
            ["lights"] = "Luces", ["candle"] = "Vela", ["redBauble"] = "Bola roja",
            ["goldBauble"] = "Bola dorada", ["star"] = "Estrella", ["wreath"] = "Corona",
            ["stocking"] = "Calcetín", ["candyCane"] = "Bastón de caramelo", ["gift"] = "Regalo",
            ["bells"] = "Campanas", ["gingerbread"] = "Galleta de jengibre", ["holly"] = "Acebo",
            ["santaHat"] = "Gorro de Papá Noel", ["snowGlobe"] = "Bola de nieve",
            ["cocoa"] = "Chocolate", ["boat"] = "Barco", ["campfire"] = "Fogata",
            ["reindeer"] = "Reno", ["greenGift"] = "Regalo verde", ["penguin"] = "Pingüino",
        },
    };

    /// <summary>
    /// In the German Line, the second piece ends with "zu " and the sentence carries on into the
    /// third piece, so that trailing space is needed. Count gives "3 von 10" for (3, 10).
    /// </summary>
    public static readonly DecorText German = new()
    {
        Button = "Schmücken",
        Title = "Schmück deinen Bildschirm",
        Line =
            "Wähl etwas aus und es landet auf deinem Desktop, hinter deinen Fenstern. " +
            "Zieh es, wohin du willst, zieh an den Enden der Lichterkette, um sie zu " +
            "verlängern, und drück ×, um etwas abzunehmen.",
        Count = (count, most) => $"{count} von {most}",
        Full = "Das reicht für einen Bildschirm. Nimm eins ab, um mehr aufzuhängen.",
        TakeAllDown = "Alles abnehmen",
        TakeDown = "Abnehmen",
        Tree = "Weihnachtsbaum",
        TreeLine = "Pflanz einen in den Schnee und schmück ihn. Schneit es nicht, wird der Schnee eingeschaltet.",
        Names = new()
        {
            ["lights"] = "Lichterkette", ["candle"] = "Kerze", ["redBauble"] = "Rote Kugel",
            ["goldBauble"] = "Goldene Kugel", ["star"] = "Stern", ["wreath"] = "Kranz",
            ["stocking"] = "Strumpf", ["candyCane"] = "Zuckerstange", ["gift"] = "Geschenk",
            ["bells"] = "Glocken", ["gingerbread"] = "Lebkuchenmann", ["holly"] = "Stechpalme",
            ["santaHat"] = "Weihnachtsmütze", ["snowGlobe"] = "Schneekugel", ["cocoa"] = "Kakao",
            ["boat"] = "Boot", ["campfire"] = "Lagerfeuer", ["reindeer"] = "Rentier",
            ["greenGift"] = "Grünes Geschenk", ["penguin"] = "Pinguin",
        },
    };

    /// <summary>
    /// The French Line ends with its full removal phrase rather than a bare verb. Count formats (3,
    /// 10) as "3 sur 10".
    /// </summary>
    public static readonly DecorText French = new()
    {
        Button = "Décorer",
        Title = "Décore ton écran",
        Line =
            "Choisis quelque chose et ça se pose sur ton bureau, derrière tes fenêtres. " +
            "Fais-le glisser où tu veux, tire sur les bouts de la guirlande pour " +
            "l'allonger et appuie sur × pour enlever une décoration.",
        Count = (count, most) => $"{count} sur {most}",
        Full = "C'est déjà beaucoup pour un écran. Enlèves-en une pour en ajouter d'autres.",
        TakeAllDown = "Tout enlever",
        TakeDown = "Enlever",
        Tree = "Sapin de Noël",
        TreeLine = "Plante-en un dans la neige et décore-le. S'il ne neige pas, la neige s'active.",
        Names = new()
        {
            ["lights"] = "Guirlande", ["candle"] = "Bougie", ["redBauble"] = "Boule rouge",
            ["goldBauble"] = "Boule dorée", ["star"] = "Étoile", ["wreath"] = "Couronne",
            ["stocking"] = "Chaussette", ["candyCane"] = "Sucre d'orge", ["gift"] = "Cadeau",
            ["bells"] = "Clochettes", ["gingerbread"] = "Pain d'épice", ["holly"] = "Houx",
            ["santaHat"] = "Bonnet de Noël", ["snowGlobe"] = "Boule à neige", ["cocoa"] = "Chocolat chaud",
            ["boat"] = "Bateau", ["campfire"] = "Feu de camp", ["reindeer"] = "Renne",
            ["greenGift"] = "Cadeau vert", ["penguin"] = "Pingouin",
        },
    };

    /// <summary>
    /// Korean is the only instance whose Count puts the limit before the count, with a counter
    /// after each number, so (3, 10) gives "10개 중 3개". Callers must still pass the count first,
    /// because the reordering happens inside the lambda.
    /// </summary>
    public static readonly DecorText Korean = new()
    {
        Button = "꾸미기",
        Title = "화면을 꾸며 보세요",
        Line =
            "고르면 윈도우 뒤 데스크탑에 놓여요. 원하는 곳으로 끌어 옮기고, " +
            "전구 줄은 끝을 당겨 늘릴 수 있어요. ×를 누르면 뗄 수 있어요.",
        Count = (count, most) => $"{most}개 중 {count}개",
        Full = "화면 하나엔 이 정도면 충분해요. 하나를 떼면 더 붙일 수 있어요.",
        TakeAllDown = "모두 떼기",
        TakeDown = "떼기",
        Tree = "크리스마스트리",
        TreeLine = "눈 속에 심고 꾸며 보세요. 눈이 오지 않으면 눈이 켜져요.",
        Names = new()
        {
            ["lights"] = "전구", ["candle"] = "캔들", ["redBauble"] = "빨간 오너먼트",
            ["goldBauble"] = "금색 오너먼트", ["star"] = "별", ["wreath"] = "리스",
            ["stocking"] = "양말", ["candyCane"] = "캔디케인", ["gift"] = "선물",
            ["bells"] = "종", ["gingerbread"] = "진저브레드", ["holly"] = "호랑가시나무",
            ["santaHat"] = "산타 모자", ["snowGlobe"] = "스노볼", ["cocoa"] = "코코아",
            ["boat"] = "보트", ["campfire"] = "모닥불", ["reindeer"] = "순록",
            ["greenGift"] = "초록 선물", ["penguin"] = "펭귄",
        },
    };

    /// <summary>
    /// Russian Count formats (3, 10) as "3 из 10". Its Line pieces join into one sentence with
    /// commas, ending at the × instruction.
    /// </summary>
    public static readonly DecorText Russian = new()
    {
        Button = "Украсить",
        Title = "Укрась свой экран",
        Line =
            "Выбери что-нибудь, и оно появится на рабочем столе, за окнами. " +
            "Перетащи куда хочешь, тяни гирлянду за концы, чтобы растянуть, " +
            "и нажми ×, чтобы снять.",
        Count = (count, most) => $"{count} из {most}",
        Full = "Для одного экрана уже хватит. Сними что-нибудь, чтобы добавить ещё.",
        TakeAllDown = "Снять всё",
        TakeDown = "Снять",
        Tree = "Ёлка",
        TreeLine = "Посади её в снегу и наряди. Если снега нет, он включится.",
        Names = new()
        {
            ["lights"] = "Гирлянда", ["candle"] = "Свеча", ["redBauble"] = "Красный шар",
            ["goldBauble"] = "Золотой шар", ["star"] = "Звезда", ["wreath"] = "Венок",
            ["stocking"] = "Носок", ["candyCane"] = "Леденец", ["gift"] = "Подарок",
            ["bells"] = "Колокольчики", ["gingerbread"] = "Пряничный человечек",
            ["holly"] = "Остролист", ["santaHat"] = "Шапка Санты", ["snowGlobe"] = "Снежный шар",
            ["cocoa"] = "Какао", ["boat"] = "Кораблик", ["campfire"] = "Костёр",
            ["reindeer"] = "Олень", ["greenGift"] = "Зелёный подарок", ["penguin"] = "Пингвин",
        },
    };

    /// <summary>
    /// Portuguese Count adds a phrase after the numbers, so (3, 10) gives "3 de 10 no ecrã". That
    /// makes it longer than the Spanish form, even though both use "de".
    /// </summary>
    public static readonly DecorText Portuguese = new()
    {
        Button = "Decorar",
        Title = "Enfeita o teu ecrã",
        Line =
            "Escolhe algo e vai parar ao ambiente de trabalho, atrás das janelas. " +
            "Arrasta-o para onde quiseres, puxa as pontas das luzes para as " +
            "esticar e carrega em × para tirar um.",
        Count = (count, most) => $"{count} de {most} no ecrã",
        Full = "Já chega para um ecrã. Tira um para pores mais.",
        TakeAllDown = "Tirar todos",
        TakeDown = "Tirar",
        Tree = "Árvore de Natal",
        TreeLine = "Planta uma na neve e decora-a. Se não estiver a nevar, a neve liga-se.",
        Names = new()
        {
            ["lights"] = "Luzes", ["candle"] = "Vela", ["redBauble"] = "Bola vermelha",
            ["goldBauble"] = "Bola dourada", ["star"] = "Estrela", ["wreath"] = "Coroa de Natal",
            ["stocking"] = "Meia de Natal", ["candyCane"] = "Bengala doce", ["gift"] = "Presente",
            ["bells"] = "Sinos", ["gingerbread"] = "Bolacha de gengibre", ["holly"] = "Azevinho",
            ["santaHat"] = "Gorro de Pai Natal", ["snowGlobe"] = "Globo de neve",
            ["cocoa"] = "Chocolate quente", ["boat"] = "Barco", ["campfire"] = "Fogueira",
            ["reindeer"] = "Rena", ["greenGift"] = "Presente verde", ["penguin"] = "Pinguim",
        },
    };

    /// <summary>
    /// Italian Count adds a trailing participle, so (3, 10) gives "3 di 10 appese". Some Names
    /// entries here, such as the snow globe, are several words long, so whatever shows them may
    /// need room for longer text.
    /// </summary>
    public static readonly DecorText Italian = new()
    {
        Button = "Decora",
        Title = "Addobba lo schermo",
        Line =
            "Scegli qualcosa e finisce sul desktop, dietro le finestre. " +
            "Trascinalo dove vuoi, tira le estremità delle lucine per " +
            "allungarle e premi × per toglierlo.",
        Count = (count, most) => $"{count} di {most} appese",
        Full = "Basta così per uno schermo. Togline una per aggiungerne altre.",
        TakeAllDown = "Togli tutto",
        TakeDown = "Togli",
        Tree = "Albero di Natale",
        TreeLine = "Piantane uno nella neve e decoralo. Se non nevica, la neve si accende.",
        Names = new()
        {
            ["lights"] = "Lucine", ["candle"] = "Candela", ["redBauble"] = "Pallina rossa",
            ["goldBauble"] = "Pallina dorata", ["star"] = "Stella", ["wreath"] = "Ghirlanda",
            ["stocking"] = "Calza", ["candyCane"] = "Bastoncino di zucchero", ["gift"] = "Regalo",
            ["bells"] = "Campanelle", ["gingerbread"] = "Pan di zenzero", ["holly"] = "Agrifoglio",
            ["santaHat"] = "Cappello di Babbo Natale", ["snowGlobe"] = "Palla di vetro con la neve",
            ["cocoa"] = "Cioccolata calda", ["boat"] = "Barchetta", ["campfire"] = "Falò",
            ["reindeer"] = "Renna", ["greenGift"] = "Regalo verde", ["penguin"] = "Pinguino",
        },
    };

    /// <summary>
    /// Turkish Count uses the slash form followed by a word, so (3, 10) gives "3/10 asılı". The
    /// first and second Line pieces each end with a space, because the sentence breaks across them
    /// mid-phrase.
    /// </summary>
    public static readonly DecorText Turkish = new()
    {
        Button = "Süsle",
        Title = "Ekranını süsle",
        Line =
            "Bir şey seç, masaüstüne, pencerelerinin arkasına konsun. İstediğin " +
            "yere sürükle, uzatmak için ışıkların uçlarını çek, birini kaldırmak " +
            "için ×'e bas.",
        Count = (count, most) => $"{count}/{most} asılı",
        Full = "Bir ekran için bu kadarı yeter. Yenisini eklemek için birini kaldır.",
        TakeAllDown = "Hepsini kaldır",
        TakeDown = "Kaldır",
        Tree = "Yılbaşı ağacı",
        TreeLine = "Karın içine bir tane dik ve süsle. Kar yağmıyorsa kar başlar.",
        Names = new()
        {
            ["lights"] = "Işıklar", ["candle"] = "Mum", ["redBauble"] = "Kırmızı süs topu",
            ["goldBauble"] = "Altın süs topu", ["star"] = "Yıldız", ["wreath"] = "Çelenk",
            ["stocking"] = "Noel çorabı", ["candyCane"] = "Baston şeker", ["gift"] = "Hediye",
            ["bells"] = "Çanlar", ["gingerbread"] = "Zencefilli kurabiye", ["holly"] = "Çobanpüskülü",
            ["santaHat"] = "Noel Baba şapkası", ["snowGlobe"] = "Kar küresi", ["cocoa"] = "Sıcak çikolata",
            ["boat"] = "Kayık", ["campfire"] = "Kamp ateşi", ["reindeer"] = "Ren geyiği",
            ["greenGift"] = "Yeşil hediye", ["penguin"] = "Penguen",
        },
    };

    /// <summary>
    /// Dutch Count adds a trailing participle, so (3, 10) gives "3 van 10 geplaatst". The cocoa and
    /// gingerbread names here are single long compounds.
    /// </summary>
    public static readonly DecorText Dutch = new()
    {
        Button = "Versier",
        Title = "Versier je scherm",
        Line =
            "Kies iets en het landt op je bureaublad, achter je vensters. " +
            "Sleep het waarheen je wilt, trek aan de uiteinden van de lichtjes " +
            "om ze uit te rekken en klik op × om iets weg te halen.",
        Count = (count, most) => $"{count} van {most} geplaatst",
        Full = "Genoeg voor één scherm. Haal er een weg om meer toe te voegen.",
        TakeAllDown = "Haal alles weg",
        TakeDown = "Haal weg",
        Tree = "Kerstboom",
        TreeLine = "Zet er een in de sneeuw en versier hem. Sneeuwt het niet, dan gaat de sneeuw aan.",
        Names = new()
        {
            ["lights"] = "Lichtjes", ["candle"] = "Kaars", ["redBauble"] = "Rode kerstbal",
            ["goldBauble"] = "Gouden kerstbal", ["star"] = "Ster", ["wreath"] = "Kerstkrans",
            ["stocking"] = "Kerstsok", ["candyCane"] = "Zuurstok", ["gift"] = "Cadeautje",
            ["bells"] = "Klokjes", ["gingerbread"] = "Peperkoekmannetje", ["holly"] = "Hulst",
            ["santaHat"] = "Kerstmuts", ["snowGlobe"] = "Sneeuwbol", ["cocoa"] = "Warme chocolademelk",
            ["boat"] = "Bootje", ["campfire"] = "Kampvuur", ["reindeer"] = "Rendier",
            ["greenGift"] = "Groen cadeau", ["penguin"] = "Pinguïn",
        },
    };

    /// <summary>
    /// Polish Count puts a label and colon before both numbers, so (3, 10) gives "Na ekranie: 3 z
    /// 10". It is the only instance whose result starts with words rather than a number.
    /// </summary>
    public static readonly DecorText Polish = new()
    {
        Button = "Dekoruj",
        Title = "Udekoruj ekran",
        Line =
            "Wybierz coś, a pojawi się na pulpicie, za oknami. Przeciągnij to, " +
            "gdzie chcesz, pociągnij za końce lampek, żeby je rozciągnąć, " +
            "i kliknij ×, żeby coś zdjąć.",
        Count = (count, most) => $"Na ekranie: {count} z {most}",
        Full = "Na jeden ekran wystarczy. Zdejmij coś, żeby dodać więcej.",
        TakeAllDown = "Zdejmij wszystko",
        TakeDown = "Zdejmij",
        Tree = "Choinka",
        TreeLine = "Postaw ją w śniegu i ubierz. Jeśli nie pada, śnieg włączy się sam.",
        Names = new()
        {
            ["lights"] = "Lampki", ["candle"] = "Świeczka", ["redBauble"] = "Czerwona bombka",
            ["goldBauble"] = "Złota bombka", ["star"] = "Gwiazda", ["wreath"] = "Wieniec",
            ["stocking"] = "Skarpeta na prezenty", ["candyCane"] = "Cukrowa laska", ["gift"] = "Prezent",
            ["bells"] = "Dzwonki", ["gingerbread"] = "Piernik", ["holly"] = "Ostrokrzew",
            ["santaHat"] = "Czapka Mikołaja", ["snowGlobe"] = "Śnieżna kula", ["cocoa"] = "Kakao",
            ["boat"] = "Łódka", ["campfire"] = "Ognisko", ["reindeer"] = "Renifer",
            ["greenGift"] = "Zielony prezent", ["penguin"] = "Pingwin",
        },
    };
}
