/*
 * Supplies one ready-made instance of each nested text class of Strings, filled with Portuguese
 * interface text and stored in a static readonly field named Portuguese. Most entries are literal
 * strings. Entries that need a number, name or date inserted are assigned from Formats members
 * with a Portuguese prefix, so any composing happens there and not here. There are no methods and
 * no shared state. Several phrases recur across classes and quote one another, so an edit in one
 * place usually has to be carried to its twins.
 */
namespace MeldaFen;

public sealed partial class Strings
{
    public sealed partial class OnboardingText
    {
        /// <summary>
        /// Text for the first-run screens. The six Pitch entries and the six Try entries follow the
        /// same effect order as the six names in WeatherText below. WelcomeLine and DoneLine hold
        /// the identical sentence, so the first and last screens say the same thing unless one is
        /// edited. Clock is the fixed text "9:41", also used unchanged in the Russian set, so it is
        /// not translated. Step and OnScreen are the only entries here not written as literals;
        /// they come from Formats.
        /// </summary>
        public static readonly OnboardingText Portuguese = new()
        {
            LanguageTitle = "Língua",
            LanguageNote = "Tudo aparece nesta língua. Podes mudá-la quando quiseres nas Definições.",
            WelcomeTitle = "Bem-vindo ao MeldaFen",
            WelcomeLine = "O MeldaFen põe tempo, como neve, por cima ou por baixo de tudo o que fazes.",
            WallpapersTitle = "Fundos que acompanham a hora",
            WallpapersLine = "Dia, noite, todas as estações e uma estrela cadente a atravessar o céu.",
            WallpapersNote = "Usas um fundo teu? Não o apagamos. Mostramos-te como o repor em segurança e guardamos uma cópia para ti.",
            DoneTitle = "Está tudo pronto",
            DoneLine = "O MeldaFen põe tempo, como neve, por cima ou por baixo de tudo o que fazes.",
            DoneNote = "O MeldaFen vive no floco de neve junto ao relógio. Clica nele quando quiseres para mudar o efeito ou enviar visitas.",
            Back = "Voltar",
            Next = "Seguinte",
            ShowMe = "Mostra-me →",
            OkGotIt = "OK, percebi",

            Clock = "9:41",
            SnowPitch = "O Natal em todo o ecrã.",
            RainPitch = "Um aguaceiro contra as tuas janelas.",
            SakuraPitch = "Suave, a primavera ao virar da esquina.",
            LeavesPitch = "Folhas secas ao vento.",
            FirefliesPitch = "Pequenas luzes que respiram.",
            StarfallPitch = "Estrelas a cair por todo o lado.",

            SnowTry = "Carrega sem largar na neve para fazer rolar uma bola de neve.",
            RainTry = "Já havia um aguaceiro inteiro à espera.",
            SakuraTry = "Pétalas pequenas e suaves ao sol.",
            LeavesTry = "As folhas rodopiam e pousam nas tuas janelas.",
            FirefliesTry = "Vê como se acendem e apagam no escuro.",
            StarfallTry = "Fica atento: as estrelas cadentes são bonitas e raras.",

            Step = Formats.PortuguesePosition,
            OnScreen = Formats.PortugueseOnScreenNow
        };
    }

    public sealed partial class HomeText
    {
        /// <summary>
        /// Text for the main window. The four section headings are written in capitals directly in
        /// the strings; no code here upper-cases them. WallpapersTitle ends in two spaces and a
        /// check mark, the same pattern MenuText uses for its checked labels. PickAnEffectLine
        /// states "six" and "one at a time" as plain words, so the text does not track any count.
        /// WithWeather and Times come from Formats. Several pairs share a line, which has no effect
        /// because initializer order does not matter here.
        /// </summary>
        public static readonly HomeText Portuguese = new()
        {
            Effects = "EFEITOS",
            Wallpapers = "FUNDOS",
            HowTo = "COMO JOGAR",
            Settings = "DEFINIÇÕES",

            Snow = "Neve",
            HeavySnow = "Nevão",
            WithWeather = Formats.PortugueseWithWeather,
            DayAndNight = "Dia e noite",
            Winter = "Inverno", Spring = "Primavera", WallpapersTitle = "Fundos  ✓",
            WallpaperSet = "Fundo aplicado", WallpaperFailed = "Não foi possível aplicar o fundo",
            PickAnEffect = "Escolhe um efeito",
            PickAnEffectLine = "Só corre um de cada vez. Clica num dos seis para começar.",
            TurnOff = "Desligar",
            TurnOn = "Ligar",
            TurnOffEffects = "Desligar efeitos",
            On = "Ligado",
            Rain = "Chuva", Autumn = "Outono", Fireflies = "Pirilampos", Stars = "Estrelas",

            Minimize = "Minimizar",
            Close = "Fechar",

            DayAndNightHelp = "O teu fundo muda com o céu ao longo do dia, e de vez em quando passa uma estrela cadente.",
            ChangesWithTheDay = "Muda ao longo do dia.",
            Times = Formats.PortugueseTimeOfDay,
            OrPickATime = "Ou escolhe uma hora"
        };
    }

    public sealed partial class HowToText
    {
        /// <summary>
        /// Text for the how-to page. The first six titles carry their numbers "1." to "6." inside
        /// the strings, so reordering them means editing the text; the later tips are unnumbered.
        /// The Line entries quote setting names by their exact labels: "Atrás das janelas", "Bolas
        /// de neve", "Pausa com bateria" and "Seguir o tempo lá fora" match BehindWindows,
        /// Snowballs, PauseOnBattery and MatchMyWeather in SettingsText, so renaming a setting
        /// means changing the matching text here. ShowMe repeats OnboardingText.ShowMe word for
        /// word.
        /// </summary>
        public static readonly HowToText Portuguese = new()
        {
            FindTheMenu = "1. Encontra o menu",
            FindTheMenuLine = "O MeldaFen vive no floco de neve à direita do relógio. Clica nele para enviar visitas, mudar o efeito e muito mais.",
            BuildASnowman = "2. Faz um boneco de neve",
            BuildASnowmanLine = "Enquanto neva, carrega sem largar na neve para fazer rolar uma bola de neve. Empilha três e tens um boneco de neve.",
            ThrowASnowball = "3. Atira uma bola de neve",
            ThrowASnowballLine = "Arrasta uma bola de neve e larga-a para a atirar. Acerta no Yeti e ele cai. Se a atirares com demasiada força, desfaz-se.",
            SaveYourSnowman = "4. Guarda o teu boneco de neve",
            SaveYourSnowmanLine = "Os bonecos de neve ficam lá depois de reiniciares, exatamente onde os deixaste.",
            OpenSantasGift = "5. Abre o presente do Pai Natal",
            OpenSantasGiftLine = "Uma vez por dia, enquanto neva, o Pai Natal deixa cair um presente na barra de tarefas ou na parte de baixo do ecrã. Clica para o abrir: tem uma frase lá dentro e, às vezes, algo novo para os teus bonecos de neve ou árvores.",
            GrowATree = "6. Planta uma árvore",
            GrowATreeLine = "Põe uma árvore de Natal a partir do menu junto ao relógio, decora-a e arrasta-a para onde quiseres.",
            ClearTheSnow = "Tira a neve",
            ClearTheSnowLine = "Quando a neve se acumula na barra de tarefas, aparece o limpa-neve. Também o podes enviar a partir do menu.",
            MatchTheWeather = "Igual a lá fora",
            MatchTheWeatherLine = "Seguir o tempo lá fora faz o teu ecrã copiar o céu lá de fora. Liga-o no menu junto ao relógio.",
            KeepItBehind = "Mantém-no atrás",
            KeepItBehindLine = "Liga Atrás das janelas nas Definições e o efeito fica no teu fundo, por baixo de todas as apps.",
            JustSnowNo = "Só neve?",
            JustSnowNoLine = "Desliga Bolas de neve nas Definições e a neve limita-se a cair.",
            SaveYourBattery = "Poupa a bateria",
            SaveYourBatteryLine = "Liga Pausa com bateria nas Definições e o efeito para enquanto o PC estiver sem carregador.",

            ChooseYourScreens = "Escolhe os teus ecrãs",
            ChooseYourScreensLine = "Nas Definições, escolhe que ecrãs recebem o efeito e qual é o principal. O presente do Pai Natal vai para o principal.",
            StartHere = "Começa aqui",
            PlayInThe = "Brinca na neve",
            PlayNote = "Enquanto neva",
            MakeItYours = "Torna-o teu",
            TrayHidden = "Não o vês? Clica em ^ junto ao relógio: o MeldaFen pode estar escondido lá.",
            ShowMe = "Mostra-me →"
        };
    }

    public sealed partial class SettingsText
    {
        /// <summary>
        /// Text for the settings window, grouped by pane: section names and their Detail lines, the
        /// key-removal dialog, each toggle with a Detail line, then account, help, quit, upgrade
        /// and update text. The numbers in SmoothMotion ("120 fps"), UpgradeTitle, UpgradeNote,
        /// Upgrade and HelpSent ("48 horas") are written into the text. The entries that vary,
        /// UpToPcs, UpgradeDetail and Version, come from Formats instead. RemoveConfirm and
        /// RemoveButton both read "Remover" but are separate entries and can be worded differently.
        /// </summary>
        public static readonly SettingsText Portuguese = new()
        {
            Preferences = "Preferências",
            Screens = "Ecrãs",
            Account = "Conta",
            MakeAWish = "Pede um desejo",
            Help = "Ajuda",

            ScreensDetail = "Escolhe que ecrãs recebem o efeito e qual é o principal.",
            WishDetail = "Diz-nos o que gostavas que o MeldaFen fizesse. O Pai Natal leva cada desejo ao Polo Norte.",
            HelpDetail = "Algo correu mal? Falta alguma coisa? Diz-nos e nós respondemos.",

            RemoveKeyQuestion = "Remover a chave deste PC?",
            RemoveConfirm = "Remover",
            RemoveKeyMessage = "O MeldaFen deixa de funcionar neste PC e o lugar fica livre para outro computador.",
            Cancel = "Cancelar",
            Settings = "Definições",
            YourWish = "O teu desejo",
            WishPlaceholder = "O que gostavas que o MeldaFen fizesse?",
            SendMyWish = "Enviar o meu desejo",
            WishSent = "O teu desejo vai a caminho do Polo Norte.",
            Snowballs = "Bolas de neve",
            SnowballsDetail = "Faz rolar bolas de neve com a neve do ecrã e constrói bonecos de neve com elas.",
            OpenAtLogin = "Abrir ao iniciar o Windows",
            OpenAtLoginDetail = "O MeldaFen abre quando o Windows arranca.",
            MatchMyWeather = "Seguir o tempo lá fora",
            MatchMyWeatherDetail = "O teu ecrã copia o céu lá de fora.",
            WeatherAttribution = "Tempo: Apple Weather",
            DataSources = "Outras fontes de dados",
            BehindWindows = "Atrás das janelas",
            BehindWindowsDetail = "O efeito fica no teu fundo, por baixo de todas as apps.",
            PauseOnBattery = "Pausa com bateria",
            PauseOnBatteryDetail = "O efeito para enquanto o PC estiver sem carregador, para poupar energia.",
            KeepClear = "Janelas limpas",
            KeepClearDetail = "A neve não se acumula nas janelas nem na barra de tarefas.",
            DeeperSnow = "Neve mais funda",
            DeeperSnowDetail = "A neve acumula-se cerca do dobro da altura nas janelas, na barra de tarefas e no fundo do ecrã.",
            SmoothMotion = "120 fps",
            SmoothMotionDetail = "O efeito mexe-se com mais suavidade em ecrãs rápidos, como um monitor de 120 Hz ou 144 Hz.",
            SmoothMotionWarning = "Este PC pode ter dificuldades",
            SmoothMotionWarningDetail = "120 fps pedem mais ao teu PC. Neste PC, o efeito pode engasgar-se e as outras apps podem ficar mais lentas.",
            SmoothMotionTurnOn = "Ligar mesmo assim",
            PauseWhileGaming = "Pausa durante jogos",
            PauseWhileGamingDetail = "Enquanto jogas um jogo DirectX, os efeitos desvanecem-se ao fim de um segundo e voltam uns segundos depois de acabares. Se voltares a ligar um durante o jogo, fica ligado nesse jogo.",

            Main = "Principal",
            MakeMain = "Tornar principal",
            Email = "E-mail",
            EmailPlaceholder = "O teu e-mail, para te podermos responder",
            NotKnownYet = "ainda não se sabe",
            LicenseKey = "Chave",
            None = "Nenhuma",
            CopyKey = "Copiar chave",
            RemoveKeyFrom = "Remover a chave deste PC",
            RemoveKeyDetail = "Liberta o lugar deste PC para a chave poder ser usada noutro computador.",
            RemoveButton = "Remover",
            HelpLabel = "Como podemos ajudar?",
            HelpPlaceholder = "Conta-nos o que aconteceu e o que o MeldaFen estava a fazer.",
            Send = "Enviar",
            HelpSent = "Enviado. Respondemos para o teu e-mail, o que pode demorar até 48 horas.",

            QuitMeldafen = "Sair do MeldaFen",
            QuitDetail = "Para o efeito, as visitas e o menu junto ao relógio. Abre o MeldaFen outra vez para os trazer de volta.",
            Quit = "Sair",

            OnePc = "1 PC",
            UpToPcs = Formats.PortugueseUpToComputers,
            UpgradeTitle = "Passar para 5 PCs",
            UpgradeDetail = Formats.PortugueseUpgradePitch,
            UpgradeNote = "Neste momento, esta chave funciona em 1 computador.",
            Opening = "A abrir…",
            Upgrade = "Passar a 5 PCs",

            CheckForUpdates = "Procurar atualizações",
            Version = Formats.PortugueseVersion,
            UpToDate = "Já tens a versão mais recente.",
            UpgradeOpened = "Abriu no teu navegador",
            Sending = "A enviar…"
        };
    }

    public sealed partial class PricingText
    {
        /// <summary>
        /// Text for the purchase screen. SupportBody holds three lines of prompts separated by
        /// plain "\n" line feeds, not CR-LF pairs, so any code that splits or displays it sees
        /// exactly three lines. BuyFor is the only entry taken from Formats. FivePcs and
        /// UpToFivePcs write the number 5 directly, as SettingsText does. AlreadyHaveKeyDev and
        /// AlreadyHaveKey are separate entries, so the two wordings can differ.
        /// </summary>
        public static readonly PricingText Portuguese = new()
        {
            Title = "Desbloqueia o MeldaFen",
            Subtitle = "Pagas uma vez. Sem subscrição, sem conta.",
            OnePc = "1 PC",
            FivePcs = "Até 5 PCs",
            UpToFivePcs = "A mesma chave, até 5 PCs",
            BuyFor = Formats.PortugueseBuyFor,
            FinishInBrowser = "Termina a compra no navegador. Enviamos-te a chave por e-mail; cola-a aqui.",
            AlreadyHaveKeyDev = "Esta é uma versão de programador. As versões completas do MeldaFen precisam de uma chave.",
            AlreadyHaveKey = "Já tens uma chave?",
            Checking = "A verificar…",
            Unlock = "Desbloquear",
            LostYourKey = "Perdeste a chave?",
            ContactSupport = "Contactar o apoio",
            SupportSubject = "Preciso da minha chave do MeldaFen",
            WeUsuallyReply = "Normalmente respondemos no prazo de um dia.",
            SupportBody = "O teu e-mail — respondemos para esta caixa\nO computador onde queres a chave\nO que falhou, para percebermos o problema",
            Once = "Pagas uma vez",
            AllFeaturesIncluded = "Todos os efeitos incluídos",
            EveryFutureUpdate = "Todas as atualizações, grátis para sempre",
            BestValue = "Melhor preço"
        };
    }

    public sealed partial class MenuText
    {
        /// <summary>
        /// Labels for the menu by the clock. The checked labels are built by hand: each is the
        /// plain label followed by two spaces and a check mark. For example, "Nevão" becomes "Nevão
        /// ✓". Both halves of a pair must change together, or the item's text will shift when it is
        /// ticked. OtherWeatherChecked and the general Checked entry come from Formats and are not
        /// written as literals. MatchMyWeather repeats SettingsText.MatchMyWeather.
        /// </summary>
        public static readonly MenuText Portuguese = new()
        {
            SnowChecked = "Neve  ✓",
            Snow = "Neve",
            HeavySnowChecked = "Nevão  ✓",
            HeavySnow = "Nevão",
            SendSnowplough = "Enviar o limpa-neve",
            AddChristmasTree = "Pôr uma árvore de Natal",
            SendSnowmen = "Enviar bonecos de neve",
            SendYeti = "Enviar o Yeti",
            SendSanta = "Enviar o Pai Natal",
            ShowWhatsNew = "Novidades",
            OtherWeather = "Outros efeitos",
            OtherWeatherChecked = Formats.PortugueseOtherWeatherChecked,
            MatchMyWeatherChecked = "Seguir o tempo lá fora  ✓",
            MatchMyWeather = "Seguir o tempo lá fora",
            RandomWeatherChecked = "Efeito aleatório  ✓",
            RandomWeather = "Efeito aleatório",
            Off = "Desligado",
            OpenMeldafen = "Abrir o MeldaFen",
            QuitMeldafen = "Sair do MeldaFen",

            Checked = Formats.PortugueseTitleChecked
        };
    }

    public sealed partial class WeatherText
    {
        /// <summary>
        /// Names and one-line descriptions for the six effects, in the same order as the Pitch and
        /// Try entries in OnboardingText. Sakura keeps the loan word unchanged. Starfall is "Chuva
        /// de estrelas", while HomeText names the same tile "Estrelas". NewsText quotes "Chuva de
        /// estrelas" and "Sakura" by name, so renaming either effect also means editing NewsText.
        /// </summary>
        public static readonly WeatherText Portuguese = new()
        {
            Snow = "Neve",
            Rain = "Chuva",
            Sakura = "Sakura",
            Leaves = "Folhas",
            Fireflies = "Pirilampos",
            Starfall = "Chuva de estrelas",

            SnowDetail = "Um inverno mágico.",
            RainDetail = "Chuva na tua janela.",
            SakuraDetail = "Doce primavera no teu jardim.",
            LeavesDetail = "Folhas secas e estaladiças.",
            FirefliesDetail = "Pequenas luzes suaves.",
            StarfallDetail = "Estrelas cadentes."
        };
    }

    public sealed partial class NewsText
    {
        /// <summary>
        /// Text for the what's-new tour. The first block is heading-and-Line pairs. The second
        /// block holds the prompt, the answers and copies of labels shown in the tour. These copies
        /// include MenuMatchChecked, which repeats MenuText.MatchMyWeatherChecked down to its two
        /// spaces, MenuOff, which repeats MenuText.Off, and SwitchSnowballs, which repeats
        /// SettingsText.Snowballs. Each copy has to be kept in step with its source.
        /// DayAndNightLine matches HomeText.DayAndNightHelp. Next carries an arrow, unlike
        /// OnboardingText.Next.
        /// </summary>
        public static readonly NewsText Portuguese = new()
        {
            DayAndNight = "Dia e noite",
            DayAndNightLine = "O teu fundo muda com o céu ao longo do dia, e de vez em quando passa uma estrela cadente.",
            NewPaintings = "Novas pinturas",
            NewPaintingsLine = "Estrelas para a Chuva de estrelas, Primavera para a Sakura e um novo Outono com um espantalho.",
            NewShootingStars = "Novas estrelas cadentes",
            NewShootingStarsLine = "As estrelas cadentes agora parecem as das pinturas, e a Chuva de estrelas tem mais.",
            NowYoureIn = "Agora mandas tu",
            NowYoureInLine = "Envia bonecos de neve ou o Yeti quando quiseres, diretamente do menu junto ao relógio.",
            LookOutside = "Olha lá para fora",
            LookOutsideLine = "Seguir o tempo lá fora faz o teu ecrã copiar o céu lá de fora: neve quando neva, chuva quando chove.",
            JustSnowIf = "Só neve, se quiseres",
            JustSnowIfLine = "Desliga Bolas de neve nas Definições e a neve limita-se a cair.",
            EasyOnYour = "Poupa a bateria",
            EasyOnYourLine = "Liga Pausa com bateria e o efeito para enquanto o PC estiver sem carregador.",
            GrowYourOwn = "Planta a tua árvore",
            GrowYourOwnLine = "Põe árvores de Natal a partir do menu, decora-as e arrasta-as. Ficam lá depois de reiniciares.",
            ItsByTheClock = "Está tudo junto ao relógio",
            ItsByTheClockLine = "Clica no floco de neve junto ao relógio para pôr uma árvore, enviar bonecos de neve ou o Yeti.",
            BuildASnowman = "Faz um boneco de neve",
            BuildASnowmanLine = "Faz rolar bolas de neve e empilha três num boneco de neve. Atira-as com força e elas desfazem-se.",
            SantaStopsBy = "O Pai Natal passa por cá",
            SantaStopsByLine = "Uma vez por dia, o Pai Natal e as renas deixam um presente com uma frase lá dentro. Clica para o abrir.",
            TheSnowplough = "O limpa-neve",
            TheSnowploughLine = "Quando a neve na barra de tarefas fica alta, o limpa-neve tira-a. Também o podes enviar a partir do menu.",
            SnowmenFightNow = "Os bonecos de neve lutam",
            SnowmenFightNowLine = "De vez em quando, aparecem bonecos de neve que atiram bolas de neve uns aos outros.",
            BewareTheYeti = "Cuidado com o Yeti",
            BewareTheYetiLine = "Envia o Yeti a partir do menu e fica de olho nos teus bonecos de neve.",
            TheyStay = "Eles ficam",
            TheyStayLine = "O limpa-neve e os bonecos de neve agora ficam onde os pões, em vez de voltarem sempre para o mesmo lado.",
            MerryChristmas = "Feliz Natal!",

            Ask = "Bem-vindo de volta! Queres ver as novidades?",
            Refused = "Pronto. Fica para a próxima.",
            Yes = "Sim",
            No = "Não",
            MenuMatchChecked = "Seguir o tempo lá fora  ✓",
            MenuOff = "Desligado",
            SwitchSnowballs = "Bolas de neve",
            SwitchPauseOnBattery = "Pausa com bateria",
            MerryChristmasDone = "Feliz Natal para ti e para a tua família!",
            Next = "Seguinte →",
            MenuAddTree = "Pôr uma árvore de Natal",
            MenuSendSnowmen = "Enviar bonecos de neve",
            MenuSendYeti = "Enviar o Yeti"
        };
    }

    public sealed partial class TreeText
    {
        /// <summary>
        /// Text for the tree editor. The ornament names come in singular and plural pairs
        /// (Star/Stars, Bell/Bells, Bow/Bows, Heart/Hearts, Snowflake/Snowflakes). The size names
        /// run from Bonsai through Shrub, Tree and BigTree to TooBig, and each Quip is a short
        /// joke. The limit of three trees is written directly into ThreesPlenty, StillThree,
        /// LimitTitle and LimitLine, as "3" or "Três", with no placeholder.
        /// </summary>
        public static readonly TreeText Portuguese = new()
        {
            ThreesPlenty = "3 chegam",
            StillThree = "Continuam a ser 3 árvores",
            Star = "Estrela",
            Snowflake = "Floco de neve",
            Bow = "Laço",
            Bell = "Sino",
            Heart = "Coração",
            Spire = "Ponteira",
            Baubles = "Bolas",
            Lights = "Luzes",
            Garland = "Fita",
            CandyCanes = "Bengalas doces",
            Bells = "Sinos",
            Gingerbread = "Bolachas de gengibre",
            Bows = "Laços",
            Stars = "Estrelas",
            Angel = "Anjo",
            Moon = "Lua",
            SantaHat = "Gorro de Pai Natal",
            Bird = "Passarinho",
            Snowflakes = "Flocos de neve",
            Icicles = "Pingentes de gelo",
            Pinecones = "Pinhas",
            Hearts = "Corações",
            Bonsai = "Bonsai",
            Shrub = "Arbusto",
            Tree = "Árvore",
            BigTree = "Árvore grande",
            TooBig = "Grande demais",
            CallSomeone = "Pede ajuda",
            QuipProblem = "Problema nenhum.",
            QuipNobody = "Ninguém tropeça nos fios.",
            QuipResponsibly = "Decora com juízo.",
            QuipStop = "O segredo é saber parar.",
            HowTall = "Altura",
            OnTop = "No topo",
            HangingOffIt = "Pendurado",
            SurpriseMe = "Surpreende-me",
            ChopItDown = "Cortar",
            LimitTitle = "No máximo 3 árvores",
            LimitLine = "Três árvores chegam. Corta uma para plantares outra."
        };
    }

    public sealed partial class GiftText
    {
        /// <summary>
        /// Four short exclamations for the gift, all literal text with no values inserted.
        /// </summary>
        public static readonly GiftText Portuguese = new()
        {
            HoHoHo = "Ho ho ho!",
            ThanksSanta = "Obrigado, Pai Natal!",
            JingleOn = "Tocam os sininhos!",
            SleighOn = "O trenó vem a caminho!"
        };
    }

    public sealed partial class HelpersText
    {
        /// <summary>
        /// ScreenNumber comes from Formats. Pointer is the program name followed by two spaces and
        /// an arrow, identical in the Russian set.
        /// </summary>
        public static readonly HelpersText Portuguese = new()
        {
            ScreenNumber = Formats.PortugueseScreen,
            Pointer = "MeldaFen  ↗"
        };
    }

    public sealed partial class UpdatesText
    {
        /// <summary>
        /// Text for update checks and the update prompt. Ready and PromptVersion come from Formats;
        /// the rest is literal. Latest ("Tens a versão mais recente.") is worded slightly
        /// differently from SettingsText.UpToDate ("Já tens a versão mais recente."). They are
        /// separate entries, so they can drift apart.
        /// </summary>
        public static readonly UpdatesText Portuguese = new()
        {
            Line = "Atualizações",
            Checking = "A procurar atualizações…",
            Ready = Formats.PortugueseVersionReady,
            Latest = "Tens a versão mais recente.",
            Offline = "Não foi possível verificar — vê a tua ligação à internet.",
            DownloadFailed = "A transferência falhou.",

            PromptVersion = Formats.PortugueseVersionLabel,
            PromptTitle = "Há uma novidade",
            PromptHeading = "Há uma atualização disponível.",
            PromptLine = "Só uma instalação rápida e um reinício.",
            Later = "Mais tarde",
            UpdateNow = "Atualizar agora",
            Getting = "A obter a atualização…",
            TryAgain = "Tenta outra vez mais tarde."
        };
    }

    public sealed partial class ErrorsText
    {
        /// <summary>
        /// Three general error messages. Offline here is shorter than UpdatesText.Offline, so the
        /// two connection messages read differently depending on which set is used.
        /// </summary>
        public static readonly ErrorsText Portuguese = new()
        {
            NeedsKey = "Isto precisa de uma chave.",
            Offline = "Verifica a tua ligação.",
            Generic = "Algo correu mal."
        };
    }

    public sealed partial class TransferText
    {
        /// <summary>
        /// Text for moving the key to this computer. The user picks a listed computer to free, is
        /// sent a code and types it in to confirm. EmailNote, CodeLine, Unnamed and LastUsed come
        /// from Formats, so the email, code or dates they show are inserted there. Mac and Pc label
        /// the kind of computer in the list. Cancel and Back repeat the same words used in
        /// SettingsText and OnboardingText.
        /// </summary>
        public static readonly TransferText Portuguese = new()
        {
            PickTitle = "Passar o MeldaFen para este computador",
            PickLine = "A chave já está em todos os computadores dela. Escolhe um para libertar: o MeldaFen deixa de funcionar lá e passa a funcionar aqui.",
            EmailNote = Formats.PortugueseSendCode,
            SendCode = "Enviar código",
            Sending = "A enviar…",
            Cancel = "Cancelar",
            Back = "Voltar",
            CodeTitle = "Escreve o código",
            CodeLine = Formats.PortugueseEnterCode,
            Confirm = "Passar para aqui",
            Confirming = "A confirmar…",
            SendAgain = "Enviar o código outra vez",
            SentAgain = "Enviado. Vê o teu e-mail.",
            Mac = "Mac",
            Pc = "PC",
            Unnamed = Formats.PortugueseAddedOn,
            LastUsed = Formats.PortugueseLastUsed
        };
    }
}
