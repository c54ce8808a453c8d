/*
 * Supplies the Spanish text for the app. Each nested partial text class of Strings gets a static
 * readonly Spanish instance built with an object initializer. Most members are literal strings. A
 * few are read from the Formats property, which constructs a new SentenceFormats on every read, so
 * each `Formats.` access below creates its own object. Each nested class sets up its Spanish field
 * once, when that class's static fields are initialized. Several labels repeat across classes as
 * independent literals, so changing wording in one place does not change the others.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    // The Korean, Spanish and other sentence formats. A property, not a field: the text classes
    // read it while Strings itself may still be setting up its own fields from theirs.
    private static SentenceFormats Formats => new();

    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Spanish onboarding text, built once for OnboardingText. Any property the initializer
        /// leaves out keeps whatever OnboardingText's constructor or default gives it. WelcomeLine
        /// and DoneLine hold the same sentence as two separate literals, so editing one leaves the
        /// other unchanged. Clock is the fixed literal "9:41", not a formatted time. Step and
        /// OnScreen each read Formats, so two separate SentenceFormats objects are constructed
        /// while this initializer runs. ShowMe ends in an arrow character, and HowToText.ShowMe
        /// repeats the same string.
        /// </summary>
        public static readonly OnboardingText Spanish = new()
        {
            LanguageTitle = "Idioma",
            LanguageNote = "Todo se muestra en este idioma. Puedes cambiarlo cuando quieras en Configuración.",
            WelcomeTitle = "Te damos la bienvenida",
            WelcomeLine = "MeldaFen pone clima, como la nieve, encima o debajo de todo lo que haces.",
            WallpapersTitle = "Fondos que cambian con la hora",
            WallpapersLine = "Día, noche, cada estación y una estrella fugaz que cruza el cielo.",
            WallpapersNote = "¿Usas tu propio fondo? No lo borraremos. Te mostramos cómo volver a ponerlo sin riesgo y guardamos una copia para ti.",
            DoneTitle = "Ya puedes verlo",
            DoneLine = "MeldaFen pone clima, como la nieve, encima o debajo de todo lo que haces.",
            DoneNote = "Busca el copo de nieve de MeldaFen junto al reloj para cambiar el clima, o empieza a hacer bolas de nieve.",
            Back = "Atrás",
            Next = "Siguiente",
            ShowMe = "Muéstrame →",
            OkGotIt = "Vale, entendido",

            Clock = "9:41",
            SnowPitch = "La Navidad en una sola nevada.",
            RainPitch = "Un chaparrón contra tus ventanas.",
            SakuraPitch = "Suave, la primavera a la vuelta de la esquina.",
            LeavesPitch = "Hojas secas en la brisa.",
            FirefliesPitch = "Lucecitas que respiran.",
            StarfallPitch = "Estrellas fugaces por todas partes.",

            SnowTry = "Arrastra por la nieve para hacer rodar una bola.",
            RainTry = "Un chaparrón entero ya te estaba esperando.",
            SakuraTry = "Pétalos pequeños y suaves bajo el sol.",
            LeavesTry = "Las hojas caen despacio y se posan sobre tus ventanas.",
            FirefliesTry = "Luces que suben desde la oscuridad y se apagan despacio.",
            StarfallTry = "Las estrellas fugaces son bonitas y raras. No dejes de mirar el cielo.",

            Step = Formats.SpanishPosition,
            OnScreen = Formats.SpanishOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Spanish home-screen text. The section headers are stored already in capitals, so no
        /// casing is applied to them here. WallpapersTitle ends in two spaces and a check mark, the
        /// same pattern MenuText uses for its checked labels. PickAnEffectLine says there are six
        /// effects, and WeatherText also holds six names, but the count exists only in the text.
        /// WithWeather and Times come from Formats and not from literals. Some assignments share
        /// one line, but each is still its own property set.
        /// </summary>
        public static readonly HomeText Spanish = new()
        {
            Effects = "EFECTOS",
            Wallpapers = "FONDOS",
            HowTo = "CÓMO JUGAR",
            Settings = "CONFIGURACIÓN",

            Snow = "NIEVE",
            HeavySnow = "Nevada intensa",
            WithWeather = Formats.SpanishWithWeather,
            DayAndNight = "Día y noche",
            Winter = "Invierno", Spring = "Primavera", WallpapersTitle = "Fondos  ✓",
            WallpaperSet = "Fondo puesto", WallpaperFailed = "No se pudo poner el fondo",
            PickAnEffect = "Elige un efecto",
            PickAnEffectLine = "Haz clic en uno de los seis para empezar. Solo se ve uno a la vez.",
            TurnOff = "Apagar",
            TurnOn = "Activar",
            TurnOffEffects = "Apagar efectos",
            On = "Activo",
            Rain = "Lluvia", Autumn = "Otoño", Fireflies = "Luciérnagas", Stars = "Estrellas",

            Minimize = "Minimizar",
            Close = "Cerrar",

            DayAndNightHelp = "Tu fondo sigue al cielo y una estrella fugaz pasa de vez en cuando.",
            ChangesWithTheDay = "Cambia con el día.",
            Times = Formats.SpanishTimeOfDay,
            OrPickATime = "O elige una hora"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Spanish how-to text. The step numbers "1." to "6." are written into the titles, so
        /// reordering the steps means editing those digits by hand. The entries from ClearTheSnow
        /// onward carry no number. TrayHidden contains a \n, which splits it into two lines.
        /// Several lines name settings by their Spanish labels: Detrás de las ventanas, Bolas de
        /// nieve and Pausar con batería. These match SettingsText.BehindWindows, Snowballs and
        /// PauseOnBattery, so renaming a setting means updating these sentences too.
        /// </summary>
        public static readonly HowToText Spanish = new()
        {
            FindTheMenu = "1. Encuentra el menú",
            FindTheMenuLine = "El copo de nieve de MeldaFen está junto al reloj. Haz clic en él para el clima, las visitas y todo lo demás.",
            BuildASnowman = "2. Haz un muñeco de nieve",
            BuildASnowmanLine = "Mientras nieva, la nieve se junta en bolas. Arrastra una encima de otra para apilarlas: con tres tienes un muñeco de nieve.",
            ThrowASnowball = "3. Lanza una bola de nieve",
            ThrowASnowballLine = "Arrastra una bola de nieve y suéltala rápido para lanzarla. Se rompe con lo que golpea.",
            SaveYourSnowman = "4. Guarda tu muñeco de nieve",
            SaveYourSnowmanLine = "Se queda. Después de reiniciar vuelve justo donde lo dejaste.",
            OpenSantasGift = "5. Abre el regalo de Santa",
            OpenSantasGiftLine = "Una vez al día, Santa deja un regalo en la barra de tareas o en la parte de abajo de tu pantalla. Haz clic en él para abrirlo.",
            GrowATree = "6. Haz crecer un árbol",
            GrowATreeLine = "Haz crecer un árbol de Navidad desde el menú, decóralo y arrástralo a donde quieras.",
            ClearTheSnow = "Quita la nieve",
            ClearTheSnowLine = "Cuando la nieve se acumula, pasa el quitanieves. También puedes enviarlo desde el menú.",
            MatchTheWeather = "Igual que afuera",
            MatchTheWeatherLine = "Igual que afuera hace que tu pantalla copie el clima de donde estás.",
            KeepItBehind = "Déjalo detrás",
            KeepItBehindLine = "Activa Detrás de las ventanas en Configuración y el clima se queda en tu fondo, bajo todas las apps.",
            JustSnowNo = "Solo nieve, sin bolas",
            JustSnowNoLine = "Apaga Bolas de nieve en Configuración si solo quieres ver nevar.",
            SaveYourBattery = "Ahorra batería",
            SaveYourBatteryLine = "Activa Pausar con batería en Configuración para ahorrar energía cuando estás desenchufado.",

            ChooseYourScreens = "Elige tus pantallas",
            ChooseYourScreensLine = "En Configuración, elige qué pantallas tienen clima y cuál es la principal.",
            StartHere = "Empieza aquí",
            PlayInThe = "Juega en la nieve",
            PlayNote = "Cuando nieva",
            MakeItYours = "Hazlo tuyo",
            TrayHidden = "Busca\nMeldaFen junto al reloj.",
            ShowMe = "Muéstrame →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Spanish settings text, the largest set in this file. Numbers appear only inside
        /// literals: "120 fps", "120 Hz o 144 Hz", "48 horas", "1 PC", "Mejora a 5 PC" and "1
        /// computadora". Changing one of those amounts therefore means editing the strings.
        /// UpToPcs, UpgradeDetail and Version come from Formats. MatchMyWeatherDetail names the
        /// menu item "Igual que afuera", which matches MenuText.MatchMyWeather. Opening and Sending
        /// end in the single ellipsis character "…", not three dots. RemoveConfirm and RemoveButton
        /// are separate literals with the same text.
        /// </summary>
        public static readonly SettingsText Spanish = new()
        {
            Preferences = "Preferencias",
            Screens = "Pantallas",
            Account = "Cuenta",
            MakeAWish = "Pide un deseo",
            Help = "Ayuda",

            ScreensDetail = "Elige qué pantallas muestran efectos y cuál es la principal.",
            WishDetail = "Cuéntanos qué te encantaría que hiciera MeldaFen. Leemos todos los deseos.",
            HelpDetail = "¿Algo va mal o echas algo en falta? Cuéntanoslo y te ayudamos.",

            RemoveKeyQuestion = "¿Quitar la clave de esta PC?",
            RemoveConfirm = "Quitar",
            RemoveKeyMessage = "MeldaFen dejará de funcionar en esta PC y su lugar en tu clave quedará libre para otra computadora.",
            Cancel = "Cancelar",
            Settings = "Configuración",
            YourWish = "Tu deseo",
            WishPlaceholder = "¿Qué te encantaría que hiciera MeldaFen?",
            SendMyWish = "Enviar mi deseo",
            WishSent = "Tu deseo va en camino.",
            Snowballs = "Bolas de nieve",
            SnowballsDetail = "Haz rodar, apila y lanza bolas de nieve. Apágalo si solo quieres nieve.",
            OpenAtLogin = "Abrir al iniciar sesión",
            OpenAtLoginDetail = "Abre MeldaFen cuando se inicia Windows.",
            MatchMyWeather = "Igual que afuera",
            MatchMyWeatherDetail = "Elige Igual que afuera en el menú y tu pantalla copia el clima de donde estás.",
            WeatherAttribution = "Clima de Open-Meteo · Mareas de NOAA",
            DataSources = "Datos de OpenWeatherMap",
            BehindWindows = "Detrás de las ventanas",
            BehindWindowsDetail = "Deja el clima en tu fondo, bajo todas las apps.",
            PauseOnBattery = "Pausar con batería",
            PauseOnBatteryDetail = "Detiene el clima para ahorrar energía cuando tu PC está desenchufada.",
            KeepClear = "Ventanas despejadas",
            KeepClearDetail = "La nieve no se acumula en tus ventanas ni en la barra de tareas.",
            DeeperSnow = "Nieve más profunda",
            DeeperSnowDetail = "La nieve se acumula casi el doble de alto en tus ventanas, la barra de tareas y la parte de abajo de la pantalla.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "El clima se mueve con más fluidez en pantallas rápidas, como un monitor de 120 Hz o 144 Hz.",
            SmoothMotionWarning = "120 fps puede ser demasiado para esta PC",
            SmoothMotionWarningDetail = "A 120 fps la tarjeta gráfica trabaja el doble. En esta PC el clima podría ir a tirones, el ventilador sonar más y la batería durar menos.",
            SmoothMotionTurnOn = "Activar de todos modos",
            PauseWhileGaming = "Desaparecer al jugar",
            PauseWhileGamingDetail = "Mientras juegas a un juego DirectX, los efectos se desvanecen al cabo de un segundo y vuelven unos segundos después. Si vuelves a activar uno, se queda en ese juego.",

            Main = "Principal",
            MakeMain = "Hacer principal",
            Email = "Correo",
            EmailPlaceholder = "Para poder responderte",
            NotKnownYet = "aún no se sabe",
            LicenseKey = "Clave de licencia",
            None = "Ninguna",
            CopyKey = "Copiar clave",
            RemoveKeyFrom = "Quitar la clave de esta PC",
            RemoveKeyDetail = "Libera el lugar de esta computadora para que puedas usar tu clave en otra.",
            RemoveButton = "Quitar",
            HelpLabel = "¿En qué te ayudamos?",
            HelpPlaceholder = "Cuéntanos qué pasó y qué estaba haciendo MeldaFen.",
            Send = "Enviar",
            HelpSent = "La ayuda va en camino. Te responderemos por correo, normalmente en 48 horas.",

            QuitMeldafen = "Salir de MeldaFen",
            QuitDetail = "Detiene el clima y las visitas y cierra el menú junto al reloj. Abre MeldaFen otra vez para que vuelvan.",
            Quit = "Salir",

            OnePc = "1 PC",
            UpToPcs = Formats.SpanishUpToComputers,
            UpgradeTitle = "Mejora a 5 PC",
            UpgradeDetail = Formats.SpanishUpgradePitch,
            UpgradeNote = "Ahora esta clave funciona en 1 computadora.",
            Opening = "Abriendo…",
            Upgrade = "Mejorar",

            CheckForUpdates = "Buscar actualizaciones",
            Version = Formats.SpanishVersion,
            UpToDate = "Ya tienes la versión más nueva.",
            UpgradeOpened = "Se abrió en tu navegador. Termina allí.",
            Sending = "Enviando…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Spanish pricing text. BuyFor comes from Formats, and every other member is a literal.
        /// SupportBody contains two \n characters, so it holds three lines: the reply address, the
        /// target computer and what failed. OnePc, FivePcs and UpToFivePcs restate the one-PC and
        /// five-PC counts. SettingsText.OnePc and SettingsText.UpgradeTitle also state those
        /// counts, so the two places must agree. Checking ends in the single ellipsis character.
        /// </summary>
        public static readonly PricingText Spanish = new()
        {
            Title = "Desbloquea MeldaFen",
            Subtitle = "Pagas una vez. Sin suscripción ni cuenta.",
            OnePc = "1 PC",
            FivePcs = "5 PC",
            UpToFivePcs = "La misma clave, hasta 5 PC",
            BuyFor = Formats.SpanishBuyFor,
            FinishInBrowser = "Termina la compra en tu navegador. Te enviaremos la clave por correo: pégala aquí.",
            AlreadyHaveKeyDev = "¿Ya tienes una clave? Esta es una versión de desarrollo: necesita una clave de MeldaFen para desbloquearse.",
            AlreadyHaveKey = "¿Ya tienes una clave?",
            Checking = "Comprobando…",
            Unlock = "Desbloquear",
            LostYourKey = "¿Perdiste tu clave?",
            ContactSupport = "Contactar con soporte",
            SupportSubject = "Necesito mi clave",
            WeUsuallyReply = "Solemos responder en un día.",
            SupportBody = "Tu correo (te responderemos aquí)\nLa computadora donde quieres la clave\nLo que falló, para que podamos encontrarlo",
            Once = "Un solo pago",
            AllFeaturesIncluded = "Todos los efectos de clima incluidos",
            EveryFutureUpdate = "Todas las actualizaciones, gratis para siempre",
            BestValue = "Mejor precio"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Spanish tray-menu text. Each *Checked literal is its plain label followed by two spaces
        /// and a check mark. For example, Snow "Nieve" pairs with SnowChecked "Nieve  ✓". Renaming
        /// an item therefore means editing both strings of its pair. OtherWeatherChecked and
        /// Checked come from Formats instead of a literal. HeavySnow is the same text as
        /// HomeText.HeavySnow but a separate copy.
        /// </summary>
        public static readonly MenuText Spanish = new()
        {
            SnowChecked = "Nieve  ✓",
            Snow = "Nieve",
            HeavySnowChecked = "Nevada intensa  ✓",
            HeavySnow = "Nevada intensa",
            SendSnowplough = "Enviar el quitanieves",
            AddChristmasTree = "Añadir un árbol de Navidad",
            SendSnowmen = "Enviar muñecos de nieve",
            SendYeti = "Enviar al Yeti",
            SendSanta = "Enviar a Santa",
            ShowWhatsNew = "Novedades",
            OtherWeather = "Otro clima",
            OtherWeatherChecked = Formats.SpanishOtherWeatherChecked,
            MatchMyWeatherChecked = "Igual que afuera  ✓",
            MatchMyWeather = "Igual que afuera",
            RandomWeatherChecked = "Clima sorpresa  ✓",
            RandomWeather = "Clima sorpresa",
            Off = "Apagado",
            OpenMeldafen = "Abrir MeldaFen",
            QuitMeldafen = "Salir de MeldaFen",

            Checked = Formats.SpanishTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Spanish names and one-line descriptions for the six weather effects, all literals with
        /// no Formats. Sakura is kept as the word itself. Starfall is "Lluvia de estrellas" here,
        /// while HomeText.Stars says "Estrellas". The effect names therefore read differently on
        /// the home screen and wherever this text is shown.
        /// </summary>
        public static readonly WeatherText Spanish = new()
        {
            Snow = "Nieve",
            Rain = "Lluvia",
            Sakura = "Sakura",
            Leaves = "Hojas",
            Fireflies = "Luciérnagas",
            Starfall = "Lluvia de estrellas",

            SnowDetail = "Un paraíso invernal.",
            RainDetail = "Lluvia en tu ventana.",
            SakuraDetail = "Dulce primavera en tu jardín.",
            LeavesDetail = "Hojas secas y crujientes.",
            FirefliesDetail = "Lucecitas suaves.",
            StarfallDetail = "Estrellas fugaces."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Spanish what's-new text. The Menu* and Switch* members repeat labels from other classes
        /// as independent literals. MenuMatchChecked, MenuOff, MenuAddTree, MenuSendSnowmen and
        /// MenuSendYeti repeat MenuText strings. SwitchSnowballs and SwitchPauseOnBattery repeat
        /// SettingsText labels. A label change must be copied here by hand. LookOutsideLine is
        /// identical to HowToText.MatchTheWeatherLine. Next ends in an arrow, unlike
        /// OnboardingText.Next.
        /// </summary>
        public static readonly NewsText Spanish = new()
        {
            DayAndNight = "Día y noche",
            DayAndNightLine = "Ahora cada fondo cambia con la hora del día, del amanecer a la noche.",
            NewPaintings = "Fondos nuevos",
            NewPaintingsLine = "Estrellas para la lluvia de estrellas, Primavera para el sakura y un Otoño nuevo con un espantapájaros.",
            NewShootingStars = "Más estrellas fugaces",
            NewShootingStarsLine = "La lluvia de estrellas tiene más estrellas fugaces, y ahora se ven como las pintadas.",
            NowYoureIn = "Ahora mandas tú",
            NowYoureInLine = "Si envías al Yeti sin muñecos cerca, tala tu árbol más nuevo.",
            LookOutside = "Mira afuera",
            LookOutsideLine = "Igual que afuera hace que tu pantalla copie el clima de donde estás.",
            JustSnowIf = "Solo nieve, si quieres",
            JustSnowIfLine = "Apaga Bolas de nieve en Configuración si solo quieres nieve.",
            EasyOnYour = "Cuida tu batería",
            EasyOnYourLine = "Activa Pausar con batería para ahorrar energía cuando estás desenchufado.",
            GrowYourOwn = "Haz crecer el tuyo",
            GrowYourOwnLine = "Haz crecer árboles de Navidad desde el menú, decóralos y muévelos. Siguen ahí después de reiniciar.",
            ItsByTheClock = "Está junto al reloj",
            ItsByTheClockLine = "Cualquiera puede enviar muñecos de nieve o al Yeti desde el menú del copo de nieve junto al reloj.",
            BuildASnowman = "Haz un muñeco de nieve",
            BuildASnowmanLine = "Haz rodar bolas de nieve y apílalas para hacer muñecos. Si las lanzas fuerte, se rompen.",
            SantaStopsBy = "Santa pasa por aquí",
            SantaStopsByLine = "Una vez al día, Santa y sus renos dejan un regalo con una frase dentro.",
            TheSnowplough = "El quitanieves",
            TheSnowploughLine = "Cuando la nieve se acumula, un quitanieves la limpia. También puedes enviarlo desde el menú.",
            SnowmenFightNow = "Ahora los muñecos se pelean",
            SnowmenFightNowLine = "De vez en cuando, dos muñecos de nieve se tiran bolas en tu pantalla.",
            BewareTheYeti = "Cuidado con el Yeti",
            BewareTheYetiLine = "Envía al Yeti desde el menú y vigila a tus muñecos de nieve.",
            TheyStay = "Se quedan",
            TheyStayLine = "El quitanieves y los muñecos de nieve ahora se quedan donde los pones, en vez de volver siempre al mismo lado.",
            MerryChristmas = "¡Feliz Navidad!",

            Ask = "¡Hola de nuevo! ¿Quieres ver las novedades?",
            Refused = "Vale, ¡quizá la próxima vez!",
            Yes = "Sí",
            No = "No",
            MenuMatchChecked = "Igual que afuera  ✓",
            MenuOff = "Apagado",
            SwitchSnowballs = "Bolas de nieve",
            SwitchPauseOnBattery = "Pausar con batería",
            MerryChristmasDone = "¡Feliz Navidad para ti y tu familia!",
            Next = "Siguiente →",
            MenuAddTree = "Añadir un árbol de Navidad",
            MenuSendSnowmen = "Enviar muñecos de nieve",
            MenuSendYeti = "Enviar al Yeti"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Spanish Christmas-tree text. The limit of three trees appears only as text, in
        /// ThreesPlenty, StillThree, LimitTitle and LimitLine. If the limit changes, all four must
        /// be edited. Several decorations come in singular and plural pairs with separate literals:
        /// Star/Stars, Bell/Bells, Bow/Bows, Heart/Hearts and Snowflake/Snowflakes. The Quip*
        /// members are short standalone phrases.
        /// </summary>
        public static readonly TreeText Spanish = new()
        {
            ThreesPlenty = "Con 3 basta",
            StillThree = "Ya hay 3 árboles",
            Star = "Estrella",
            Snowflake = "Copo de nieve",
            Bow = "Lazo",
            Bell = "Campana",
            Heart = "Corazón",
            Spire = "Punta",
            Baubles = "Bolas",
            Lights = "Luces",
            Garland = "Espumillón",
            CandyCanes = "Bastones de caramelo",
            Bells = "Campanitas",
            Gingerbread = "Dulces",
            Bows = "Lazos",
            Stars = "Estrellas",
            Angel = "Ángel",
            Moon = "Luna",
            SantaHat = "Gorro de Papá Noel",
            Bird = "Pajarito",
            Snowflakes = "Copos de nieve",
            Icicles = "Carámbanos",
            Pinecones = "Piñas",
            Hearts = "Corazones",
            Bonsai = "Bonsái",
            Shrub = "Arbusto",
            Tree = "Árbol",
            BigTree = "Árbol grande",
            TooBig = "Demasiado grande",
            CallSomeone = "Llama a alguien",
            QuipProblem = "Ningún problema.",
            QuipNobody = "Nadie tropieza con los cables",
            QuipResponsibly = "Decora con responsabilidad",
            QuipStop = "No pares ahora",
            HowTall = "Qué alto",
            OnTop = "En la punta",
            HangingOffIt = "Colgando",
            SurpriseMe = "Sorpréndeme",
            ChopItDown = "Talarlo",
            LimitTitle = "Máximo 3 árboles",
            LimitLine = "Con tres basta. De verdad. Tala uno para hacer crecer otro."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four short Spanish exclamations for the gift, each written with the opening ¡ that
        /// Spanish punctuation uses.
        /// </summary>
        public static readonly GiftText Spanish = new()
        {
            HoHoHo = "¡Jo, jo, jo!",
            ThanksSanta = "¡Gracias, Santa!",
            JingleOn = "¡Cascabel, cascabel!",
            SleighOn = "¡Al trineo!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber comes from Formats.SpanishScreen. Pointer is a literal holding the app
        /// name, two spaces and an arrow.
        /// </summary>
        public static readonly HelpersText Spanish = new()
        {
            ScreenNumber = Formats.SpanishScreen,
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Spanish update text. Ready and PromptVersion come from Formats. Latest ("la versión más
        /// reciente") and SettingsText.UpToDate ("la versión más nueva") are worded differently, so
        /// the two screens do not share one sentence. Offline here is longer than
        /// ErrorsText.Offline. Checking and Getting end in the single ellipsis character.
        /// </summary>
        public static readonly UpdatesText Spanish = new()
        {
            Line = "Actualizaciones",
            Checking = "Buscando actualizaciones…",
            Ready = Formats.SpanishVersionReady,
            Latest = "Tienes la versión más reciente.",
            Offline = "No se pudo comprobar: revisa tu conexión a internet.",
            DownloadFailed = "No se pudo descargar.",

            PromptVersion = Formats.SpanishVersionLabel,
            PromptTitle = "Hay una versión nueva",
            PromptHeading = "Hay una actualización disponible.",
            PromptLine = "Se instala en un momento y MeldaFen se reinicia.",
            Later = "Más tarde",
            UpdateNow = "Actualizar ahora",
            Getting = "Descargando la actualización…",
            TryAgain = "Vuelve a intentarlo más tarde."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three short Spanish error messages, all literals.
        /// </summary>
        public static readonly ErrorsText Spanish = new()
        {
            NeedsKey = "Necesita una clave.",
            Offline = "Revisa tu conexión.",
            Generic = "Algo salió mal."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Spanish text for moving a key to this PC. EmailNote, CodeLine, Unnamed and LastUsed come
        /// from Formats, and the rest are literals. Mac and Pc stay as plain device names. Cancel,
        /// Back and Sending match strings in other classes but are separate copies. Confirming
        /// reuses the wording "Comprobando…" from PricingText.Checking.
        /// </summary>
        public static readonly TransferText Spanish = new()
        {
            PickTitle = "Pasa MeldaFen a esta PC",
            PickLine = "Tu clave ya está en todas sus computadoras. Elige una para liberarla: MeldaFen dejará de funcionar allí.",
            EmailNote = Formats.SpanishSendCode,
            SendCode = "Enviarme el código",
            Sending = "Enviando…",
            Cancel = "Cancelar",
            Back = "Atrás",
            CodeTitle = "Escribe el código",
            CodeLine = Formats.SpanishEnterCode,
            Confirm = "Pasarla aquí",
            Confirming = "Comprobando…",
            SendAgain = "Enviar el código otra vez",
            SentAgain = "Te enviamos un código nuevo.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = Formats.SpanishAddedOn,
            LastUsed = Formats.SpanishLastUsed
        };
    }
}
