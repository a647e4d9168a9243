/*
 * A cell of the second example that wires its button to the context's OnPressedCell, passing
 * itself. On each redraw it compares the shared SelectedIndex with its own DataIndex to choose its
 * colour.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02ScrollViewCell : FancyScrollViewCell<Example02CellDto, Example02ScrollViewContext>
    {
        [SerializeField] Text message;
        [SerializeField] Image image;
        [SerializeField] Button button;

        public override void SetContext(Example02ScrollViewContext context)
        {
            base.SetContext(context);
            button.onClick.AddListener(() => context.OnPressedCell(this));
        }

        /// <summary>
        /// The selected cell is shown tinted.
        /// </summary>
        public override void UpdateContent(Example02CellDto itemData)
        {
            message.text = itemData.Message;
            // Cyan at alpha 100 marks the selected cell; every other cell gets white at alpha 77.
            image.color = context.SelectedIndex == DataIndex
                ? new Color32(0, 255, 255, 100)
                : new Color32(255, 255, 255, 77);
        }
    }
}
