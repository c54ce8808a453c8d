/*
 * Holds the French text for every screen and menu. Each nested text class gets one static French
 * instance, built with an object initializer. Most members are fixed strings. The rest are lambdas
 * that put a number, name, price, version, email or date into a French sentence. Several labels
 * appear in more than one group, such as menu items, setting names and weather titles. These
 * copies match each other exactly and must be changed together.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Text for the first-run pages. Step fills in the page position, so Step(2, 4) gives "2
        /// sur 4". OnScreen puts one of the Try lines after a fixed lead-in, so OnScreen(SnowTry)
        /// begins "C'est sur ton écran en ce moment." and then adds the snowball hint. Each of the
        /// six effects has one Pitch line and one Try line, the same six cases that
        /// ScreenWeatherInfo switches over. Clock is fixed text, not the current time.
        /// </summary>
        public static readonly OnboardingText French = new()
        {
            LanguageTitle = "Langue",
            LanguageNote = "Tout s'affiche dans cette langue. Tu peux la changer quand tu veux dans les Réglages.",
            WelcomeTitle = "Bienvenue",
            WelcomeLine = "MeldaFen fait tomber la météo, comme la neige, par-dessus ou par-dessous tout ce que tu fais.",
            WallpapersTitle = "Des fonds d'écran qui suivent l'heure",
            WallpapersLine = "Le jour, la nuit, chaque saison, et une étoile filante qui traverse le ciel.",
            WallpapersNote = "Tu utilises ton propre fond d'écran ? On ne l'écrase pas. On te montre comment le remettre sans risque, et on en garde une copie pour toi.",
            DoneTitle = "Tu peux le voir maintenant",
            DoneLine = "MeldaFen fait tomber la météo, comme la neige, par-dessus ou par-dessous tout ce que tu fais.",
            DoneNote = "Le flocon de MeldaFen à côté de l'horloge te permet de changer la météo. Ou commence tout de suite à rouler des boules de neige.",
            Back = "Retour",
            Next = "Suivant",
            ShowMe = "Montre-moi →",
            OkGotIt = "OK, compris",

            Clock = "9:41",
            SnowPitch = "Noël en une seule chute de neige.",
            RainPitch = "Une averse contre tes fenêtres.",
            SakuraPitch = "Tout doux, le printemps est tout proche.",
            LeavesPitch = "Des feuilles sèches dans la brise.",
            FirefliesPitch = "De petites lumières qui respirent.",
            StarfallPitch = "Des étoiles filantes partout.",

            SnowTry = "Fais glisser la souris dans la neige pour rouler une boule.",
            RainTry = "Toute une averse t'attendait déjà.",
            SakuraTry = "De petits pétales tout doux sous le soleil.",
            LeavesTry = "Les feuilles tombent doucement et se posent sur tes fenêtres.",
            FirefliesTry = "Des lumières montent de l'obscurité, puis s'éteignent doucement.",
            StarfallTry = "Les étoiles filantes sont belles et rares. Garde un œil sur le ciel.",

            Step = (number, count) => $"{number} sur {count}",
            OnScreen = tryIt => $"C'est sur ton écran en ce moment. {tryIt}"
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Text for the home window. WithWeather matches on the French weather titles from
        /// WeatherText, such as "Neige" or "Étoiles filantes", so renaming a title there means
        /// changing its case here too. For example, WithWeather("Pluie") gives "Avec la pluie". An
        /// unmatched title falls through to "Avec " plus the lowercased name, so "Brume" gives
        /// "Avec brume". Times works differently: it matches English keys such as "golden" and
        /// returns the name unchanged when the key is unknown.
        /// </summary>
        public static readonly HomeText French = new()
        {
            Effects = "EFFETS",
            Wallpapers = "FONDS D'ÉCRAN",
            HowTo = "COMMENT JOUER",
            Settings = "RÉGLAGES",

            Snow = "NEIGE",
            HeavySnow = "Grosse neige",
            WithWeather = name => name switch
            {
                "Neige" => "Avec la neige",
                "Pluie" => "Avec la pluie",
                "Sakura" => "Avec les sakura",
                "Feuilles" => "Avec les feuilles",
                "Lucioles" => "Avec les lucioles",
                "Étoiles filantes" => "Avec les étoiles filantes",
                _ => "Avec " + name.ToLowerInvariant()
            },
            DayAndNight = "Jour et nuit",
            Winter = "Hiver", Spring = "Printemps", WallpapersTitle = "Fonds d'écran  ✓",
            WallpaperSet = "Fond d'écran mis", WallpaperFailed = "Impossible de mettre le fond d'écran",
            PickAnEffect = "Choisis un effet",
            PickAnEffectLine = "Clique sur l'un des six pour commencer. Un seul s'affiche à la fois.",
            TurnOff = "Désactiver",
            TurnOn = "Activer",
            TurnOffEffects = "Désactiver les effets",
            On = "Activé",
            Rain = "Pluie", Autumn = "Automne", Fireflies = "Lucioles", Stars = "Étoiles",

            Minimize = "Réduire",
            Close = "Fermer",

            DayAndNightHelp = "Ton fond d'écran suit le ciel, et une étoile filante passe de temps en temps.",
            ChangesWithTheDay = "Change au fil de la journée.",
            Times = name => name switch
            {
                "dawn" => "Aube",
                "sunrise" => "Lever du soleil",
                "morning" => "Matin",
                "midday" => "Midi",
                "golden" => "Heure dorée",
                "sunset" => "Coucher du soleil",
                "dusk" => "Crépuscule",
                "night" => "Nuit",
                _ => name
            },
            OrPickATime = "Ou choisis un moment"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Text for the how-to page. The first six titles carry their own numbers "1." to "6.", and
        /// the later tips have none. The lines name settings and menu items by their labels, such
        /// as "Derrière les fenêtres", "Boules de neige", "Pause sur batterie" and "Météo de chez
        /// moi". These match SettingsText, so keep them in step. TrayHidden has an explicit line
        /// break.
        /// </summary>
        public static readonly HowToText French = new()
        {
            FindTheMenu = "1. Trouve le menu",
            FindTheMenuLine = "Le flocon de MeldaFen est à côté de l'horloge. Clique dessus pour la météo, les visiteurs et tout le reste.",
            BuildASnowman = "2. Fais un bonhomme de neige",
            BuildASnowmanLine = "Quand il neige, la neige se rassemble en boules. Fais glisser une boule sur une autre pour les empiler : trois font un bonhomme de neige.",
            ThrowASnowball = "3. Lance une boule de neige",
            ThrowASnowballLine = "Fais glisser une boule de neige et lâche-la vite pour la lancer. Elle se casse sur ce qu'elle touche.",
            SaveYourSnowman = "4. Garde ton bonhomme de neige",
            SaveYourSnowmanLine = "Il reste. Après un redémarrage, il revient exactement là où tu l'as laissé.",
            OpenSantasGift = "5. Ouvre le cadeau du Père Noël",
            OpenSantasGiftLine = "Une fois par jour, le Père Noël dépose un cadeau sur la barre des tâches ou en bas de ton écran. Clique dessus pour l'ouvrir.",
            GrowATree = "6. Fais pousser un sapin",
            GrowATreeLine = "Fais pousser un sapin de Noël depuis le menu, décore-le et fais-le glisser où tu veux.",
            ClearTheSnow = "Dégage la neige",
            ClearTheSnowLine = "Quand la neige devient épaisse, le chasse-neige passe. Tu peux aussi l'envoyer depuis le menu.",
            MatchTheWeather = "Comme dehors",
            MatchTheWeatherLine = "Météo de chez moi fait copier le ciel dehors à ton écran.",
            KeepItBehind = "Garde-la derrière",
            KeepItBehindLine = "Active Derrière les fenêtres dans les Réglages et la météo reste sur ton fond d'écran, sous toutes les apps.",
            JustSnowNo = "Juste la neige, sans boules",
            JustSnowNoLine = "Désactive Boules de neige dans les Réglages si tu veux juste regarder la neige tomber.",
            SaveYourBattery = "Économise ta batterie",
            SaveYourBatteryLine = "Active Pause sur batterie dans les Réglages pour économiser l'énergie quand tu es débranché.",

            ChooseYourScreens = "Choisis tes écrans",
            ChooseYourScreensLine = "Dans les Réglages, choisis quels écrans ont la météo et lequel est l'écran principal.",
            StartHere = "Commence ici",
            PlayInThe = "Joue dans la neige",
            PlayNote = "Quand il neige",
            MakeItYours = "À ton goût",
            TrayHidden = "Tu trouves\nMeldaFen à côté de l'horloge.",
            ShowMe = "Montre-moi →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Text for the settings window. Each toggle has a title and a matching Detail line.
        /// UpToPcs puts a computer count into the label, so UpToPcs(5) gives "Jusqu'à 5 PC".
        /// UpgradeDetail and Version join their argument as given, so the caller must pass a price
        /// or version that is already formatted. The SmoothMotionWarning pair and
        /// SmoothMotionTurnOn make up a warning with a confirm button.
        /// </summary>
        public static readonly SettingsText French = new()
        {
            Preferences = "Préférences",
            Screens = "Écrans",
            Account = "Compte",
            MakeAWish = "Fais un vœu",
            Help = "Aide",

            ScreensDetail = "Choisis quels écrans affichent les effets, et lequel est l'écran principal.",
            WishDetail = "Dis-nous ce que tu aimerais que MeldaFen fasse. On lit chaque vœu.",
            HelpDetail = "Quelque chose ne va pas, ou il te manque quelque chose ? Dis-le-nous, on t'aide.",

            RemoveKeyQuestion = "Retirer la clé de ce PC ?",
            RemoveConfirm = "Retirer",
            RemoveKeyMessage = "MeldaFen ne marchera plus sur ce PC, et sa place sur ta clé se libère pour un autre ordinateur.",
            Cancel = "Annuler",
            Settings = "Réglages",
            YourWish = "Ton vœu",
            WishPlaceholder = "Qu'aimerais-tu que MeldaFen fasse ?",
            SendMyWish = "Envoyer mon vœu",
            WishSent = "Ton vœu est en route.",
            Snowballs = "Boules de neige",
            SnowballsDetail = "Roule, empile et lance des boules de neige. Désactive-le si tu veux juste la neige.",
            OpenAtLogin = "Ouvrir à la connexion",
            OpenAtLoginDetail = "Ouvre MeldaFen au démarrage de Windows.",
            MatchMyWeather = "Météo de chez moi",
            MatchMyWeatherDetail = "Choisis Météo de chez moi dans le menu et ton écran copie le ciel dehors.",
            WeatherAttribution = "Météo par Open-Meteo · Marées par la NOAA",
            DataSources = "Données d'OpenWeatherMap",
            BehindWindows = "Derrière les fenêtres",
            BehindWindowsDetail = "Garde la météo sur ton fond d'écran, sous toutes les apps.",
            PauseOnBattery = "Pause sur batterie",
            PauseOnBatteryDetail = "Arrête la météo pour économiser l'énergie quand ton PC est débranché.",
            KeepClear = "Fenêtres dégagées",
            KeepClearDetail = "La neige ne s'entasse pas sur tes fenêtres ni sur la barre des tâches.",
            DeeperSnow = "Neige plus épaisse",
            DeeperSnowDetail = "La neige s'entasse environ deux fois plus haut sur tes fenêtres, la barre des tâches et le bas de l'écran.",
            SmoothMotion = "120 i/s",
            SmoothMotionDetail = "La météo bouge plus fluidement sur les écrans rapides, comme un moniteur 120 Hz ou 144 Hz.",
            SmoothMotionWarning = "120 i/s, c'est peut-être trop pour ce PC",
            SmoothMotionWarningDetail = "À 120 i/s, la carte graphique travaille deux fois plus. Sur ce PC, la météo risque de saccader, le ventilateur de souffler plus fort et la batterie de se vider plus vite.",
            SmoothMotionTurnOn = "Activer quand même",
            PauseWhileGaming = "S'effacer pendant les jeux",
            PauseWhileGamingDetail = "Pendant que tu joues à un jeu DirectX, les effets disparaissent au bout d'une seconde et reviennent quelques secondes plus tard. Si tu en réactives un, il reste pour ce jeu.",

            Main = "Principal",
            MakeMain = "Définir comme principal",
            Email = "E-mail",
            EmailPlaceholder = "Pour qu'on puisse te répondre",
            NotKnownYet = "pas encore connu",
            LicenseKey = "Clé de licence",
            None = "Aucune",
            CopyKey = "Copier la clé",
            RemoveKeyFrom = "Retirer la clé de ce PC",
            RemoveKeyDetail = "Libère la place de cet ordinateur pour que tu puisses utiliser ta clé sur un autre.",
            RemoveButton = "Retirer",
            HelpLabel = "Comment pouvons-nous t'aider ?",
            HelpPlaceholder = "Dis-nous ce qui s'est passé et ce que faisait MeldaFen.",
            Send = "Envoyer",
            HelpSent = "L'aide arrive. On te répond par e-mail, en général sous 48 heures.",

            QuitMeldafen = "Quitter MeldaFen",
            QuitDetail = "Arrête la météo et les visiteurs et ferme le menu à côté de l'horloge. Rouvre MeldaFen pour les faire revenir.",
            Quit = "Quitter",

            OnePc = "1 PC",
            UpToPcs = cap => $"Jusqu'à {cap} PC",
            UpgradeTitle = "Passer à 5 PC",
            UpgradeDetail = price => "Même clé, jusqu'à 5 PC. Seulement " + price + " de plus, une seule fois.",
            UpgradeNote = "Cette clé marche sur 1 ordinateur pour l'instant.",
            Opening = "Ouverture…",
            Upgrade = "Passer à 5 PC",

            CheckForUpdates = "Rechercher les mises à jour",
            Version = version => "Version " + version,
            UpToDate = "Tu as déjà la version la plus récente.",
            UpgradeOpened = "Ouvert dans ton navigateur. Termine là-bas.",
            Sending = "Envoi…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Text for the purchase window. BuyFor adds the price string exactly as it is passed in,
        /// so BuyFor(p) is "Acheter pour " followed by p. There are two versions of the
        /// already-have-a-key prompt, AlreadyHaveKeyDev and AlreadyHaveKey. SupportBody is three
        /// prompt lines separated by newline characters, meant to be filled in by the user.
        /// </summary>
        public static readonly PricingText French = new()
        {
            Title = "Débloque MeldaFen",
            Subtitle = "Tu paies une fois. Sans abonnement, sans compte.",
            OnePc = "1 PC",
            FivePcs = "5 PC",
            UpToFivePcs = "Même clé, jusqu'à 5 PC",
            BuyFor = price => "Acheter pour " + price,
            FinishInBrowser = "Termine l'achat dans ton navigateur. On t'envoie ta clé par e-mail : colle-la ici.",
            AlreadyHaveKeyDev = "Tu as déjà une clé ? Ceci est une version de développement : il lui faut une clé MeldaFen pour se déverrouiller.",
            AlreadyHaveKey = "Tu as déjà une clé ?",
            Checking = "Vérification…",
            Unlock = "Déverrouiller",
            LostYourKey = "Tu as perdu ta clé ?",
            ContactSupport = "Contacter le support",
            SupportSubject = "J'ai besoin de ma clé",
            WeUsuallyReply = "On répond en général dans la journée.",
            SupportBody = "Ton adresse e-mail (on te répondra là)\nL'ordinateur sur lequel tu veux la clé\nCe qui n'a pas marché, pour qu'on puisse trouver le problème",
            Once = "Paiement unique",
            AllFeaturesIncluded = "Tous les effets météo inclus",
            EveryFutureUpdate = "Toutes les mises à jour, gratuites pour toujours",
            BestValue = "Meilleur prix"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Labels for the menu by the clock. The fixed "Checked" strings use the same suffix that
        /// Checked adds, two spaces and a check mark. So Checked("Neige") equals SnowChecked, and
        /// either way gives the same label. OtherWeatherChecked puts the weather title between a
        /// French colon and that suffix, so OtherWeatherChecked("Pluie") gives "Autre météo : Pluie
        /// ✓".
        /// </summary>
        public static readonly MenuText French = new()
        {
            SnowChecked = "Neige  ✓",
            Snow = "Neige",
            HeavySnowChecked = "Grosse neige  ✓",
            HeavySnow = "Grosse neige",
            SendSnowplough = "Envoyer le chasse-neige",
            AddChristmasTree = "Ajouter un sapin de Noël",
            SendSnowmen = "Envoyer des bonshommes de neige",
            SendYeti = "Envoyer le Yéti",
            SendSanta = "Envoyer le Père Noël",
            ShowWhatsNew = "Quoi de neuf",
            OtherWeather = "Autre météo",
            OtherWeatherChecked = weather => "Autre météo : " + weather + "  ✓",
            MatchMyWeatherChecked = "Météo de chez moi  ✓",
            MatchMyWeather = "Météo de chez moi",
            RandomWeatherChecked = "Météo au hasard  ✓",
            RandomWeather = "Météo au hasard",
            Off = "Désactivé",
            OpenMeldafen = "Ouvrir MeldaFen",
            QuitMeldafen = "Quitter MeldaFen",

            Checked = title => title + "  ✓"
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Names and short descriptions of the six effects, which ScreenWeatherInfo.Title and
        /// ScreenWeatherInfo.Detail return through Localized.L.Weather. The six names here must
        /// match the cases in HomeText.WithWeather letter for letter, accents included, or that
        /// lambda falls back to its generic form.
        /// </summary>
        public static readonly WeatherText French = new()
        {
            Snow = "Neige",
            Rain = "Pluie",
            Sakura = "Sakura",
            Leaves = "Feuilles",
            Fireflies = "Lucioles",
            Starfall = "Étoiles filantes",

            SnowDetail = "Un paysage d'hiver.",
            RainDetail = "De la pluie sur ta fenêtre.",
            SakuraDetail = "Un doux printemps dans ton jardin.",
            LeavesDetail = "Des feuilles sèches qui craquent.",
            FirefliesDetail = "De petites lumières douces.",
            StarfallDetail = "Des étoiles filantes."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Text for the what's-new pages, in title and line pairs, followed by the prompt and
        /// button labels. The Menu and Switch entries repeat labels from MenuText and SettingsText.
        /// For example, MenuMatchChecked equals MenuText.MatchMyWeatherChecked and SwitchSnowballs
        /// equals SettingsText.Snowballs. A change to one must be copied to the other so the pages
        /// point to items that actually exist.
        /// </summary>
        public static readonly NewsText French = new()
        {
            DayAndNight = "Jour et nuit",
            DayAndNightLine = "Chaque fond d'écran change maintenant avec l'heure, de l'aube à la nuit.",
            NewPaintings = "Nouveaux fonds d'écran",
            NewPaintingsLine = "Étoiles pour les Étoiles filantes, Printemps pour Sakura, et un nouvel Automne avec un épouvantail.",
            NewShootingStars = "Plus d'étoiles filantes",
            NewShootingStarsLine = "Étoiles filantes a plus d'étoiles filantes, et elles ressemblent maintenant à celles des peintures.",
            NowYoureIn = "C'est toi qui décides",
            NowYoureInLine = "Envoie le Yéti sans bonhomme dans le coin et il coupe ton dernier sapin.",
            LookOutside = "Regarde dehors",
            LookOutsideLine = "Météo de chez moi fait copier le ciel dehors à ton écran.",
            JustSnowIf = "Juste la neige, si tu veux",
            JustSnowIfLine = "Désactive Boules de neige dans les Réglages si tu veux juste de la neige.",
            EasyOnYour = "Doux pour ta batterie",
            EasyOnYourLine = "Active Pause sur batterie pour économiser l'énergie quand tu es débranché.",
            GrowYourOwn = "Fais pousser le tien",
            GrowYourOwnLine = "Fais pousser des sapins de Noël depuis le menu, décore-les et déplace-les. Ils restent après un redémarrage.",
            ItsByTheClock = "C'est à côté de l'horloge",
            ItsByTheClockLine = "Tout le monde peut envoyer des bonshommes de neige ou le Yéti depuis le menu du flocon à côté de l'horloge.",
            BuildASnowman = "Fais un bonhomme de neige",
            BuildASnowmanLine = "Fais rouler des boules de neige et empile-les en bonshommes. Lance-les fort et elles se cassent.",
            SantaStopsBy = "Le Père Noël passe",
            SantaStopsByLine = "Une fois par jour, le Père Noël et ses rennes laissent un cadeau avec une citation dedans.",
            TheSnowplough = "Le chasse-neige",
            TheSnowploughLine = "Quand la neige devient épaisse, un chasse-neige la dégage. Tu peux aussi l'envoyer depuis le menu.",
            SnowmenFightNow = "Les bonshommes se battent",
            SnowmenFightNowLine = "De temps en temps, deux bonshommes de neige font une bataille de boules de neige sur ton écran.",
            BewareTheYeti = "Attention au Yéti",
            BewareTheYetiLine = "Envoie le Yéti depuis le menu et garde un œil sur tes bonshommes de neige.",
            TheyStay = "Ils restent",
            TheyStayLine = "Le chasse-neige et les bonshommes de neige restent maintenant là où tu les mets, au lieu de repartir chaque fois du même côté.",
            MerryChristmas = "Joyeux Noël !",

            Ask = "Bon retour ! Tu veux voir les nouveautés ?",
            Refused = "D'accord, une autre fois !",
            Yes = "Oui",
            No = "Non",
            MenuMatchChecked = "Météo de chez moi  ✓",
            MenuOff = "Désactivé",
            SwitchSnowballs = "Boules de neige",
            SwitchPauseOnBattery = "Pause sur batterie",
            MerryChristmasDone = "Joyeux Noël à toi et à ta famille !",
            Next = "Suivant →",
            MenuAddTree = "Ajouter un sapin de Noël",
            MenuSendSnowmen = "Envoyer des bonshommes de neige",
            MenuSendYeti = "Envoyer le Yéti"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Text for the tree editor: the limit messages, the decoration names, the four sizes from
        /// Bonsaï to Grand sapin plus the too-big label, and short quips. The number three is
        /// written into ThreesPlenty, StillThree, LimitTitle and LimitLine themselves, so these
        /// strings must be edited by hand if the number of trees changes.
        /// </summary>
        public static readonly TreeText French = new()
        {
            ThreesPlenty = "3, c'est assez",
            StillThree = "Il y a toujours 3 sapins",
            Star = "Étoile",
            Snowflake = "Flocon",
            Bow = "Nœud",
            Bell = "Cloche",
            Heart = "Cœur",
            Spire = "Cimier",
            Baubles = "Boules",
            Lights = "Guirlande lumineuse",
            Garland = "Guirlande",
            CandyCanes = "Sucres d'orge",
            Bells = "Clochettes",
            Gingerbread = "Friandises",
            Bows = "Nœuds",
            Stars = "Étoiles",
            Angel = "Ange",
            Moon = "Lune",
            SantaHat = "Bonnet de Noël",
            Bird = "Oiseau",
            Snowflakes = "Flocons",
            Icicles = "Glaçons",
            Pinecones = "Pommes de pin",
            Hearts = "Cœurs",
            Bonsai = "Bonsaï",
            Shrub = "Arbuste",
            Tree = "Sapin",
            BigTree = "Grand sapin",
            TooBig = "Trop grand",
            CallSomeone = "Appelle quelqu'un",
            QuipProblem = "Aucun problème.",
            QuipNobody = "Personne ne se prend les pieds dans le fil",
            QuipResponsibly = "Décore avec modération",
            QuipStop = "Ne t'arrête pas maintenant",
            HowTall = "Quelle taille",
            OnTop = "Au sommet",
            HangingOffIt = "Aux branches",
            SurpriseMe = "Surprends-moi",
            ChopItDown = "Le couper",
            LimitTitle = "3 sapins maximum",
            LimitLine = "Trois, c'est assez. Vraiment. Coupe-en un pour en faire pousser un autre."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four short exclamations for the gift scene.
        /// </summary>
        public static readonly GiftText French = new()
        {
            HoHoHo = "Oh, oh, oh !",
            ThanksSanta = "Merci, Père Noël !",
            JingleOn = "Vive le vent !",
            SleighOn = "En traîneau !"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber puts the number after the label, so ScreenNumber(2) gives "Écran 2".
        /// </summary>
        public static readonly HelpersText French = new()
        {
            ScreenNumber = number => $"Écran {number}",
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Text for update checks and the update prompt. Ready and PromptVersion put the version
        /// string into a sentence and a heading. Offline and DownloadFailed cover the two ways a
        /// check or download can fail.
        /// </summary>
        public static readonly UpdatesText French = new()
        {
            Line = "Mises à jour",
            Checking = "Recherche de mises à jour…",
            Ready = version => $"La version {version} est prête.",
            Latest = "Tu as la dernière version.",
            Offline = "Impossible de vérifier : regarde ta connexion internet.",
            DownloadFailed = "Le téléchargement a échoué.",

            PromptVersion = version => $"Version {version}",
            PromptTitle = "Une nouvelle version est là",
            PromptHeading = "Une mise à jour est disponible.",
            PromptLine = "Elle s'installe en un instant, puis MeldaFen redémarre.",
            Later = "Plus tard",
            UpdateNow = "Mettre à jour",
            Getting = "Téléchargement de la mise à jour…",
            TryAgain = "Réessaie plus tard."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short error messages, from the most specific to the catch-all Generic.
        /// </summary>
        public static readonly ErrorsText French = new()
        {
            NeedsKey = "Il faut une clé.",
            Offline = "Vérifie ta connexion.",
            Generic = "Quelque chose n'a pas marché."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Text for moving a license to this computer: first pick a computer to free, then enter
        /// the emailed code. EmailNote and CodeLine add the address as given. Unnamed builds a
        /// label from a kind and a day, so Unnamed(Pc, day) gives "PC ajouté le " followed by the
        /// day text. Mac and Pc are the kinds it expects. LastUsed adds the time text after its
        /// label.
        /// </summary>
        public static readonly TransferText French = new()
        {
            PickTitle = "Transférer MeldaFen sur ce PC",
            PickLine = "Ta clé est déjà sur tous ses ordinateurs. Choisis-en un à libérer : MeldaFen n'y marchera plus.",
            EmailNote = email => "Pour être sûrs que c'est toi, on envoie un code à " + email + ".",
            SendCode = "M'envoyer le code",
            Sending = "Envoi…",
            Cancel = "Annuler",
            Back = "Retour",
            CodeTitle = "Saisis le code",
            CodeLine = email => "Tape le code à 6 chiffres qu'on a envoyé à " + email + ".",
            Confirm = "Le transférer ici",
            Confirming = "Vérification…",
            SendAgain = "Renvoyer le code",
            SentAgain = "On t'a envoyé un nouveau code.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = (kind, day) => kind + " ajouté le " + day,
            LastUsed = time => "Dernière utilisation : " + time
        };
    }
}
