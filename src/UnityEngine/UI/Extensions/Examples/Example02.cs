/*
 * Creates twenty numbered message records at Start and passes them to the Example02 scroll view in
 * a single UpdateData call.
 */
using System.Linq;
using UnityEngine;

namespace UnityEngine.UI.Extensions.Examples
{
    public class Example02CellDto
    {
        public string Message;
    }

    public class Example02Scene : MonoBehaviour
    {
        [SerializeField] Example02ScrollView scrollView = default;

        void Start()
        {
            var items = Enumerable.Range(0, 20)
                .Select(i => new Example02CellDto { Message = "Cell " + i })
                .ToList();
            scrollView.UpdateData(items);
        }
    }
}
