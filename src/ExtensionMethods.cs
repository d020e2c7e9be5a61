using System;
using System.Windows;
using System.Windows.Threading;

namespace iID_MPCDataLoad
{
    public static class ExtensionMethods
    {
        private static readonly Action EmptyDelegate = delegate { };

        /// <summary>
        /// Lets the element's dispatcher run a render pass before returning.
        /// </summary>
        public static void Refresh(this UIElement uiElement)
        {
            uiElement.Dispatcher.Invoke(DispatcherPriority.Render, EmptyDelegate);
        }
    }
}
