using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace MeldaFen;

/// <summary>
/// What got a click in a MeldaFen window, to know what the screen is for.
///
/// Every window's mouse down is seen, handled or not, and a click on a
/// labelled control is reported; text typed into a field never is.
///
/// <code>Clicks.Start();</code>
/// </summary>
internal static class Clicks
{
    /// <summary>Attach once, for every window.</summary>
    public static void Start()
    {
        // The handler is registered on the Window class, so every window gets it, and the final
        // true means a mouse down is seen even after a control has already handled it.
        EventManager.RegisterClassHandler(typeof(Window), UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Note), true);
    }

    /// <summary>A failure in describing a click never reaches the window.</summary>
    static void Note(object sender, MouseButtonEventArgs e)
    {
        // Any exception while describing is dropped, so the click still reaches the window as if
        // nothing had watched it.
        try { Describe(sender, e); } catch { }
    }

    /// <summary>Write one click the way <see cref="Analytics.Action"/> writes one.</summary>
    static void Describe(object sender, MouseButtonEventArgs e)
    {
        // Only a window is described. Its position and size are what the numbers below are
        // relative to.
        if (sender is not Window window) return;

        // Inside the window, so clicks in windows of different sizes can be
        // compared.
        System.Windows.Point at = e.GetPosition(window);

        // A window with no size yet counts as 1 wide and 1 high, so the shares below never divide
        // by zero.
        double width = Math.Max(window.ActualWidth, 1);
        double height = Math.Max(window.ActualHeight, 1);

        // A click at x 150 in a window 600 wide gives x 150 and x_pct 25.
        Dictionary<string, object> properties = new()
        {
            ["x"] = (int)Math.Round(at.X),
            ["y"] = (int)Math.Round(at.Y),
            ["window_w"] = (int)width,
            ["window_h"] = (int)height,

            // Where the click fell as a share of the window's size.
            ["x_pct"] = (int)Math.Round(at.X / width * 100),
            ["y_pct"] = (int)Math.Round(at.Y / height * 100),

            ["button"] = e.ChangedButton.ToString().ToLowerInvariant(),
            ["clicks"] = e.ClickCount,
            ["window"] = window is MainWindow ? "main" : window.GetType().Name.ToLowerInvariant(),
        };

        // These are the keys held at the moment of the click, always in the order ctrl, alt,
        // shift, win, so ctrl and shift together read "ctrl+shift".
        string[] modifiers = new[]
        {
            (ModifierKeys.Control, "ctrl"),
            (ModifierKeys.Alt,     "alt"),
            (ModifierKeys.Shift,   "shift"),
            (ModifierKeys.Windows, "win"),
        }.Where(pair => Keyboard.Modifiers.HasFlag(pair.Item1)).Select(pair => pair.Item2).ToArray();

        // With no key held, "modifiers" is left out rather than sent empty.
        if (modifiers.Length > 0)
            properties["modifiers"] = string.Join("+", modifiers);

        // OriginalSource is the innermost element hit, not the window. If it is not a
        // DependencyObject, nothing is found.
        Found found = Control(e.OriginalSource as DependencyObject);
        if (found is not null)
        {
            properties["role"] = found.Role;
            // "label" is set only for a non-empty label, and the check below relies on whether
            // that key exists.
            if (found.Label is { Length: > 0 } label) properties["label"] = Scrub(label);
            if (found.Id is { Length: > 0 } id) properties["id"] = id;
        }

        // Only labelled clicks are sent, and none on the tab bar or during
        // onboarding.
        if (!properties.ContainsKey("label") || OnTabBar(e.OriginalSource as DependencyObject) ||
            Analytics.Place.StartsWith("onboarding", StringComparison.Ordinal)) return;

        Analytics.Capture("click", properties);
    }

    /// <summary>Whether a click was on the tab bar.</summary>
    static bool OnTabBar(DependencyObject element)
    {
        // The climb stops after 30 ancestors, so it always ends.
        for (int steps = 0; element is not null && steps < 30; steps++)
        {
            if (element is TabBar) return true;
            element = element is System.Windows.Media.Visual or System.Windows.Media.Media3D.Visual3D
                ? System.Windows.Media.VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }
        return false;
    }

    /// <summary>What the click landed on, or null if nothing on the way up is something a person does.</summary>
    static Found Control(DependencyObject element)
    {
        // Only the element hit and up to eleven ancestors are tried, so a click deeper than that
        // inside a control finds nothing.
        for (int steps = 0; element is not null && steps < 12; steps++)
        {
            switch (element)
            {
                // A word you type is text and nothing else.
                case System.Windows.Controls.Primitives.TextBoxBase:
                // A text field is matched before anything around it, so a click in a text box
                // inside another control counts as the text field.
                case System.Windows.Controls.PasswordBox:
                    // The label stays null, so a click in a text field never gets a "label" key
                    // and is never sent.
                    return new Found("text field", null, AutomationProperties.GetAutomationId(element));

                // Something a person presses, whether or not anyone gave it a
                // name: a button with a picture for a name still gets pressed.
                case System.Windows.Controls.Primitives.ButtonBase:
                case System.Windows.Controls.Primitives.Thumb:
                case System.Windows.Controls.Primitives.RangeBase:
                case System.Windows.Controls.Primitives.Selector:
                case System.Windows.Controls.MenuItem:
                case System.Windows.Controls.ListBoxItem:
                    return new Found(Role(element), Label(element), AutomationProperties.GetAutomationId(element));
            }

            // Or something MeldaFen drew to be pressed: anything with a hand
            // cursor or an automation name.
            if (element is FrameworkElement frameworkElement &&
                (frameworkElement.Cursor == System.Windows.Input.Cursors.Hand ||
                 AutomationProperties.GetName(frameworkElement).Length > 0))
                return new Found("tap", Label(frameworkElement), AutomationProperties.GetAutomationId(frameworkElement));

            // A visual climbs the visual tree; anything else has a logical
            // parent instead.
            element = element is System.Windows.Media.Visual or System.Windows.Media.Media3D.Visual3D
                ? System.Windows.Media.VisualTreeHelper.GetParent(element)
                : LogicalTreeHelper.GetParent(element);
        }

        return null;
    }

    /// <summary>What kind of thing it is, without the window toolkit's class names.</summary>
    static string Role(DependencyObject element) => element switch
    {
        System.Windows.Controls.CheckBox => "checkbox",
        System.Windows.Controls.RadioButton => "radio",
        System.Windows.Controls.Primitives.ToggleButton => "toggle",
        System.Windows.Controls.Primitives.ButtonBase => "button",
        System.Windows.Controls.Slider => "slider",
        System.Windows.Controls.Primitives.ScrollBar or System.Windows.Controls.Primitives.Thumb => "scroll",
        System.Windows.Controls.ComboBox => "popup",
        System.Windows.Controls.MenuItem => "menu item",
        _ => element.GetType().Name.ToLowerInvariant(),
    };

    /// <summary>What the control says, or what it is labelled as.</summary>
    static string Label(DependencyObject element)
    {
        string automated = AutomationProperties.GetName(element);
        if (automated.Length > 0) return automated;

        // Without an automation name, text content is the label, and failing
        // that the first text in its layout.
        if (element is ContentControl { Content: string content }) return content;
        return FirstText(element);
    }

    /// <summary>The first text anywhere in a control's layout.</summary>
    static string FirstText(DependencyObject element)
    {
        // A TextBlock with no text does not count, and the search goes on into its children.
        if (element is TextBlock text && text.Text is { Length: > 0 }) return text.Text;

        // The search only goes down through visuals. Anything else ends this branch.
        if (element is not System.Windows.Media.Visual) return null;

        // The search goes depth first in child order, so the first text reached wins.
        for (int child = 0; child < System.Windows.Media.VisualTreeHelper.GetChildrenCount(element); child++)
            if (FirstText(System.Windows.Media.VisualTreeHelper.GetChild(element, child)) is { } found)
                return found;

        return null;
    }

    /// <summary>A label is a word on a button, but a control may hold text typed into it, and that is a person's.</summary>
    static string Scrub(string label)
    {
        // A label holding an @ or "MELDAFEN-", in any case, is replaced whole rather than trimmed.
        if (label.Contains('@') || label.Contains("MELDAFEN-", StringComparison.OrdinalIgnoreCase)) return "(private)";
        if (label.Contains(Environment.MachineName, StringComparison.OrdinalIgnoreCase) ||
            label.Contains(Environment.UserName, StringComparison.OrdinalIgnoreCase)) return "(private)";

        // Newlines become spaces so the label is one line. A label of 75 characters keeps its
        // first 60.
        string one = label.Replace('\n', ' ');
        return one.Length > 60 ? one[..60] : one;
    }

    sealed record Found(string Role, string Label, string Id);
}
