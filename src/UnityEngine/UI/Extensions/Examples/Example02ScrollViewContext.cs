/*
 * Holds a callback that takes a pressed cell, and a selected index.
 */
using System;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewContext
    {
        public Action<Example02ScrollViewCell> OnPressedCell;
        public int SelectedIndex;
    }
}
