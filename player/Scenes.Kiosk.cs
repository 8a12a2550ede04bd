// The kiosk home `Main`: the price and app tiles (MainUI), the search field that takes the
// passwords (SearchUI), the settings (ConfigUI), the browser (BrowserUI on StandaloneWebView), the
// time sale (SessionManager, InsertCreditsUI), the keyboards, the links panel (MenuWeb), the texts
// in the country's language (Localization) and the Security login. Also the countries and credit
// keys that SystemConfig holds.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Country = SystemConfig.CountryName;

public static partial class Scenes
{
    /// <summary>
    /// The order of this table also sets the country buttons' positions in the settings, 100 apart.
    /// </summary>
    static readonly (Country Country, string Symbol, string Search)[] Countries = {
        (Country.Portugal, "€", "www.google.pt"), (Country.Brazil, "R$", "www.google.com.br"),
        (Country.Spain, "€", "www.google.es"), (Country.France, "€", "www.google.fr"),
        (Country.England, "£", "www.google.co.uk"), (Country.Germany, "€", "www.google.de"),
        (Country.Switzerland, "CHF", "www.google.ch") };

    /// <summary>
    /// A language file can serve several countries. Brazil and Portugal share one file, and so do
    /// Germany and Switzerland.
    /// </summary>
    static readonly (string File, Country[] Countries)[] Languages = {
        ("Portuguese", new[] { Country.Brazil, Country.Portugal }), ("English", new[] { Country.England }),
        ("Spanish", new[] { Country.Spain }), ("French", new[] { Country.France }),
        ("German", new[] { Country.Germany, Country.Switzerland }) };

    /// <summary>The scene's SystemConfig: its countries (currency, app tiles) and the credit keys: 1, 2, 5, 0 (10) and C (a 0.05 coin).</summary>
    static void KioskConfig()
    {
        // Each call makes a new SystemConfig object, once per bingo scene and once for the home
        // scene.
        var config = Make<SystemConfig>("SystemConfig");
        Set(config, "countriesConfigs", Countries.Select(c =>
        {
            var country = new SystemConfig.CountryConfig();
            Set(country, "country", c.Country);
            Set(country, "currencySymbol", c.Symbol);
            Set(country, "kioskIcon", Blank<Sprite>("kiosk"));
            // Each country gets three app configs: its own search site first, then two fixed
            // sites. Every icon is a blank sprite named after its address.
            Set(country, "appConfigs", new[] { c.Search, "www.youtube.com", "www.facebook.com" }.Select(url =>
            {
                var app = new SystemConfig.AppConfig();
                Set(app, "icon", Blank<Sprite>(url));
                Set(app, "url", url);
                return app;
            }).ToList());
            return country;
        }).ToList());
        // In each pair, Item1 is the key and Item2 the credit amount copied into the CreditInput.
        Set(config, "creditInputs", new[] { (KeyCode.Alpha1, 1f), (KeyCode.Alpha2, 2f), (KeyCode.Alpha5, 5f), (KeyCode.Alpha0, 10f), (KeyCode.C, 0.05f) }.Select(k =>
        {
            var input = new SystemConfig.CreditInput();
            Set(input, "keyCode", k.Item1);
            Set(input, "credits", k.Item2);
            return input;
        }).ToList());
    }

    static void KioskHome()
    {
        // The config is built first, before any UI that reads it.
        KioskConfig();
        Make<BlockChecker>("BlockChecker");
        // The MainCamera tag lets Camera.main find this camera.
        new GameObject("Main Camera", typeof(Camera)) { tag = "MainCamera" };
        Make<EventSystemChecker>("EventSystemChecker");
        Set(Make<Localization>("Localization"), "languages", Languages.Select(l =>
        {
            var language = new Localization.Language { countries = l.Countries.ToList() };
            // Each language text is read from an embedded resource named "Languages/" plus the
            // file. The TextAsset takes that file name.
            using (var file = new System.IO.StreamReader(typeof(Scenes).Assembly.GetManifestResourceStream("Languages/" + l.File)))
                language.textAsset = new TextAsset { name = l.File, text = file.ReadToEnd() };
            return language;
        }).ToList());
        var canvas = new GameObject("Canvas");

        var mainUI = canvas.AddComponent<MainUI>();
        // Localized labels carry Portuguese default text and a key.
        Localized(canvas, "txtPrecoHora", "Preço por hora", "Price");
        Set(mainUI, "priceText", Label(canvas, "txtPreco", ""));
        var apps = Child(canvas, "apps");
        Set(mainUI, "appButtonsParent", apps.transform);
        // Three tiles are made, matching the three app configs that each country has.
        for (int i = 0; i < 3; i++)
        {
            var tile = Child(apps, "app" + i).AddComponent<AppButtonUI>();
            tile.gameObject.AddComponent<Button>().onClick.AddListener(tile.OnClick);
        }

        var config = Child(canvas, "ConfigUI").AddComponent<ConfigUI>();
        var content = Child(config.gameObject, "config");
        Set(config, "content", content);
        Localized(content, "txtConfig", "Configurações", "Settings");
        Set(config, "priceText", Label(content, "txtPrecoConfig", ""));
        Set(config, "versionText", Label(content, "versionText", ""));
        Set(config, "timePriceStep", 0.5f);
        // The index places the buttons 100 apart: Portugal at 0, Brazil at 100, and so on to
        // Switzerland at 600. Each lambda captures its own tuple, so every button passes its own
        // country's name.
        Set(config, "countryButtons", Countries.Select((c, i) =>
        {
            var button = Button(content, "btn" + c.Country, c.Country.ToString(), () => config.OnCountryButtonClick(c.Country.ToString()));
            button.transform.localPosition = new Vector3(100 * i, 0, 0);
            return new ConfigUI.Country { countryName = c.Country, button = (RectTransform)button.transform };
        }).ToList());
        Set(config, "configurationPasswordButton", Toggle(content, "btnSenhaConfig", "SENHA CONFIGURAÇÃO", config.OnConfigurationPasswordButtonClick));
        Set(config, "gamesPasswordButton", Toggle(content, "btnSenhaJogos", "SENHA JOGOS", config.OnGamesPasswordButtonClick));
        // The toggles call ConfigUI on every value change and are also assigned to its fields.
        var kioskStart = Child(content, "kioskStart").AddComponent<Toggle>();
        kioskStart.onValueChanged.AddListener(config.OnKioskStartToggle);
        Set(config, "kioskStartToggle", kioskStart);
        var cardGames = Child(content, "cardGames").AddComponent<Toggle>();
        cardGames.onValueChanged.AddListener(config.OnEnableCardGamesToggle);
        Set(config, "enableCardGamesToggle", cardGames);
        Button(content, "btnMenos", "-", config.OnMinusButtonClick);
        Button(content, "btnMais", "+", config.OnPlusButtonClick);
        Button(content, "btnSistema", "SISTEMA", config.OnSystemButtonClick);
        Localized(Button(content, "btnSalvar", "", config.OnSaveButtonClick).gameObject, "txtSalvar", "Salvar", "Save");
        Localized(Button(content, "btnVoltarConfig", "", config.OnBackButtonClick).gameObject, "txtVoltar", "Voltar", "Back");
        // The settings content is hidden until ConfigUI shows it.
        content.SetActive(false);
        Set(Make<SystemBlockerManager>("SystemBlockerManager"), "configUI", config);

        var menuWeb = Child(canvas, "menuWeb").AddComponent<MenuWeb>();
        var links = new[] { "www.google.com", "www.youtube.com" };
        // The link is copied into a local because a for loop shares i. A lambda reading links[i]
        // would see i after the loop had ended.
        for (int i = 0; i < links.Length; i++) { var link = links[i]; Button(menuWeb.gameObject, "link" + i, link, () => menuWeb.enterInternet(link)); }
        Button(menuWeb.gameObject, "btnSairMenuWeb", "SAIR", menuWeb.exitMenu);
        // The links panel starts hidden, and ConfigUI holds its GameObject.
        menuWeb.gameObject.SetActive(false);
        config.menuWeb = menuWeb.gameObject;

        Set(Make<SessionManager>("SessionManager"), "configUI", config);
        var insert = Child(canvas, "InsertCreditsUI").AddComponent<InsertCreditsUI>();
        Set(insert, "blinkTime", 0.5f);
        // Localized returns the Text, which becomes insertCreditsText. blinkTime is assigned as
        // 0.5.
        Set(insert, "insertCreditsText", Localized(insert.gameObject, "txtInsiraCreditos", "INSIRA CRÉDITOS", "InsertCredits"));

        var search = Child(canvas, "SearchUI").AddComponent<SearchUI>();
        Set(search, "searchInputField", Child(search.gameObject, "pesquisa").AddComponent<SubmitInputField>());
        Set(search, "configUI", config);
        search.idDispositivo = Label(search.gameObject, "idDispositivo", "");
        search.baseTeclado = Child(search.gameObject, "baseTeclado");
        search.inputSenha = Child(search.baseTeclado, "inputSenha").AddComponent<InputField>();
        // The digit is copied per pass for the same reason as the links. Buttons tecla0 to tecla9
        // each send their own digit.
        for (int i = 0; i < 10; i++) { var digit = i.ToString(); Button(search.baseTeclado, "tecla" + digit, digit, () => search.teclado(digit)); }
        Button(search.baseTeclado, "btnEntra", "ENTRA", search.entraSenha);
        Button(search.baseTeclado, "btnLimpa", "LIMPA", search.limpaSenha);
        // The password keypad stays hidden until the TECLADO button.
        search.baseTeclado.SetActive(false);
        Button(search.gameObject, "btnTeclado", "TECLADO", search.abreTeclado);

        Browser(canvas);
        var keyboard = Child(canvas, "ScreenKeyboard").AddComponent<ScreenKeyboard>();
        Set(keyboard, "submitInputField", Child(keyboard.gameObject, "teclado").AddComponent<SubmitInputField>());
        Make<OnScreenKeyboardManager>("OnScreenKeyboardManager");
        // Only the keyboard's "Main" child is made, and it starts inactive.
        Child(Make<OnScreenKeyboard>("OnScreenKeyboard").gameObject, "Main").SetActive(false);
        Security(canvas);
    }

    static void Browser(GameObject canvas)
    {
        var browser = Child(canvas, "BrowserUI").AddComponent<BrowserUI>();
        var content = Child(browser.gameObject, "navegador");
        Set(browser, "content", content);
        Set(browser, "addressInputField", Child(content, "endereco").AddComponent<SubmitInputField>());
        // Both navigation buttons get an Image plus enabled and disabled blank sprites.
        Set(browser, "backButton", Navigation(Button(content, "btnAnterior", "<", browser.OnBackButtonClick)));
        Set(browser, "forwardButton", Navigation(Button(content, "btnProximo", ">", browser.OnForwardButtonClick)));
        Button(content, "btnRecarregar", "RECARREGAR", browser.OnReloadButtonClick);
        Button(content, "btnInicio", "INÍCIO", browser.OnHomeButtonClick);
        Button(content, "btnIr", "IR", browser.OnGoButtonClick);
        Set(browser, "timeLeftText", Label(content, "tempoRestante", ""));
        // Child places the marker under content, so Find locates it there by name.
        Child(content, "webViewMarker").transform.position = new Vector3(400, 500, 0);
        Set(browser, "webViewMarker", content.transform.Find("webViewMarker"));
        var webView = Child(browser.gameObject, "webView").AddComponent<StandaloneWebView>();
        var prefab = Child(webView.gameObject, "browser");
        prefab.AddComponent<ZenFulcrum.EmbeddedBrowser.Browser>();
        // The browser child is kept inactive and serves as the web view's render prefab, with the
        // web view itself as parent.
        prefab.SetActive(false);
        Set(webView, "renderPrefab", prefab);
        Set(webView, "renderParent", webView.transform);
        content.SetActive(false);
    }

    static void Security(GameObject canvas)
    {
        var security = Child(canvas, "Security").AddComponent<Security>();
        // The two buttons open the same login with modes 1 and 2.
        Button(security.gameObject, "btnParametros", "PARÂMETROS", () => security.showLogin(1));
        Button(security.gameObject, "btnZerar", "ZERAR DADOS", () => security.showLogin(2));
        security.fade = Child(security.gameObject, "fade");
        security.loginFrame = Child(security.gameObject, "loginFrame");
        security.titulo = Label(security.loginFrame, "titulo", "");
        security.senha = Child(security.loginFrame, "senhaSeguranca").AddComponent<InputField>();
        Button(security.loginFrame, "btnValidar", "OK", security.validarSenha);
        Button(security.loginFrame, "btnFecharLogin", "FECHAR", security.hideLogin);
        security.erro_alerta = Child(security.loginFrame, "erro_alerta");
        security.erro = Label(security.erro_alerta, "erro", "");
        // The error box and the login frame both start hidden.
        security.erro_alerta.SetActive(false);
        security.loginFrame.SetActive(false);
    }

    static Text Localized(GameObject parent, string name, string text, string key)
    {
        var label = Label(parent, name, text);
        // The LocalizedText component gets its key, while the Text keeps the given default until
        // it is replaced.
        Set(label.gameObject.AddComponent<LocalizedText>(), "key", key);
        return label;
    }

    static ToggleButton Toggle(GameObject parent, string name, string label, UnityEngine.Events.UnityAction onClick)
    {
        var button = Button(parent, name, label, onClick);
        button.gameObject.AddComponent<Image>();
        // An Image is added before ToggleButton, and the ToggleButton is returned rather than the
        // Button.
        return button.gameObject.AddComponent<ToggleButton>();
    }

    static BrowserUI.NavigationButton Navigation(Button button)
    {
        button.gameObject.AddComponent<Image>();
        return new BrowserUI.NavigationButton { button = button, enabledSprite = Blank<Sprite>("enabled"), disabledSprite = Blank<Sprite>("disabled") };
    }
}
