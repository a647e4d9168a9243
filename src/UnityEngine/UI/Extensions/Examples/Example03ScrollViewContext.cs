/*
 * Holds a callback that takes a pressed cell, and a selected index.
 */
using System;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example03ScrollViewContext
    {
        public Action<Example03ScrollViewCell> OnPressedCell;
        public int SelectedIndex;
    }
}
