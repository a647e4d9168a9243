using UnityEngine;
using UnityEngine.EventSystems;

//Example script for use with the pagination feature
namespace UnityEngine.UI.Extensions.Examples
{
    public class PaginationScript : MonoBehaviour, IPointerClickHandler
    {
        //Reference to the HSS populating this pagination object.
        public HorizontalScrollSnap hss;

        //Page this object represents. 
        public int Page;



        //Clicking this object makes the hss slide to the panel this represents.
        public void OnPointerClick(PointerEventData eventData)
        {
            //Page numbering starts at 0, with 0 being the first panel.
            if (hss != null)
            {
                // Page goes unchecked to GoToScreen. With no hss assigned, a click does nothing.
                hss.GoToScreen(Page);
            }

            //We could also just call hss.NextScreen and hss.PreviousScreen on scripted sliding.
        }
    }
}
