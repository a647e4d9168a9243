/*
 * Drives the second example list by wiring each position from the ScrollPositionController into
 * UpdatePosition, and by giving the cells a context whose press handler is OnPressedCell.
 * UpdateData swaps in new items and also hands the controller their count, which ScrollTo clamps
 * its target index to.
 */
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollView : FancyScrollView<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] ScrollPositionController scrollPositionController;

        protected override void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
            SetContext(new Example02ScrollViewContext { OnPressedCell = OnPressedCell });
        }

        public void UpdateData(List<Example02CellDto> data)
        {
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }

        /// <summary>
        /// A pressed cell becomes the selected one and is scrolled to.
        /// </summary>
        void OnPressedCell(Example02ScrollViewCell cell)
        {
            scrollPositionController.ScrollTo(cell.DataIndex, 0.4f);
            // SelectedIndex is set before UpdateContents so the redraw tints the new cell, while
            // the 0.4 second scroll itself runs over the following frames.
            context.SelectedIndex = cell.DataIndex;
            UpdateContents();
        }
    }
}
