using System.Windows;
using System.Windows.Input;

namespace RegexStudio.Controls
{
    /// <summary>
    /// Makes an element's shortcut keys work wherever focus is in the window that holds it.
    /// </summary>
    public static class RegisterAppShortcutKeysBehavior
    {
        /// <summary>
        /// Once the element is loaded, adds the bindings to its window's InputBindings; a later
        /// load adds none twice.
        /// </summary>
        public static void Register(InputBindingCollection inputBindings, FrameworkElement element)
        {
            element.Loaded += (sender, e) =>
            {
                var window = Window.GetWindow(element);
                if (window == null)
                    return;

                foreach (InputBinding binding in inputBindings)
                {
                    if (!window.InputBindings.Contains(binding))
                        window.InputBindings.Add(binding);
                }
            };
        }
    }
}
