/*
 * Feeds a list of cells to a FancyScrollView. Awake attaches UpdatePosition to the position
 * controller's updates. UpdateData stores the list, gives the controller its count, then refreshes
 * the cells.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example01ScrollView : FancyScrollView<Example01CellDto>
    {
        [SerializeField] ScrollPositionController scrollPositionController;

        protected override void Awake()
        {
            base.Awake();
            scrollPositionController.OnUpdatePosition.AddListener(UpdatePosition);
        }

        public void UpdateData(List<Example01CellDto> data)
        {
            cellData = data;
            scrollPositionController.SetDataCount(cellData.Count);
            UpdateContents();
        }


    }
}
