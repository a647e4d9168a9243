// Stand-in for the Unity UI Extensions library classes the game uses (not the library's code):
// small working replacements written from the game's callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI.Extensions
{
    public sealed class FancyScrollViewNullContext { }

    /// <summary>A scroll view with one cell per data item, made from the cell prefab under the container.</summary>
    public abstract class FancyScrollView<TData, TContext> : MonoBehaviour where TContext : class, new()
    {
        [SerializeField] protected float cellInterval = 0.2f;
        [SerializeField] protected float cellOffset = 0.5f;
        [SerializeField] protected GameObject cellBase;
        [SerializeField] protected Transform cellContainer;
        protected List<TData> cellData = new List<TData>();
        protected TContext context;
        readonly List<FancyScrollViewCell<TData, TContext>> cells = new List<FancyScrollViewCell<TData, TContext>>();
        float currentPosition;

        protected virtual void Awake() { }

        protected void SetContext(TContext context)
        {
            this.context = context;
            cells.ForEach(c => c.SetContext(context));
        }

        protected void UpdateContents()
        {
            // Makes one cell per item and never removes any, only hiding the extras, whereas the
            // library keeps just as many cells as fit the view and reuses them while scrolling.
            while (cells.Count < cellData.Count)
            {
                GameObject cell = Instantiate(cellBase);
                cell.name = cellBase.name + cells.Count;
                cell.transform.SetParent(cellContainer, false);
                cells.Add(cell.GetComponent<FancyScrollViewCell<TData, TContext>>());
                cells.Last().SetContext(context);
            }
            for (int i = 0; i < cells.Count; i++)
            {
                cells[i].DataIndex = i;
                cells[i].SetVisible(i < cellData.Count);
                if (i < cellData.Count) cells[i].UpdateContent(cellData[i]);
            }
            UpdatePosition(currentPosition);
        }

        protected void UpdatePosition(float position)
        {
            currentPosition = position;
            for (int i = 0; i < cells.Count; i++) cells[i].UpdatePosition((i - position) * cellInterval + cellOffset);
        }
    }

    public abstract class FancyScrollView<TData> : FancyScrollView<TData, FancyScrollViewNullContext> { }

    public abstract class FancyScrollViewCell<TData, TContext> : MonoBehaviour where TContext : class, new()
    {
        protected TContext context;
        public int DataIndex { get; set; }
        public virtual void SetContext(TContext context) { this.context = context; }
        public abstract void UpdateContent(TData itemData);
        /// <summary>position runs from 0 to 1 across the view.</summary>
        public virtual void UpdatePosition(float position) { }
        public virtual void SetVisible(bool visible) { gameObject.SetActive(visible); }
    }

    public abstract class FancyScrollViewCell<TData> : FancyScrollViewCell<TData, FancyScrollViewNullContext> { }

    /// <summary>Keeps the scroll position over the data count and eases it to an index.</summary>
    public class ScrollPositionController : UIBehaviour
    {
        [Serializable] public class UpdatePositionEvent : UnityEvent<float> { }
        public UpdatePositionEvent OnUpdatePosition = new UpdatePositionEvent();
        public int DataCount { get; private set; }
        public float CurrentPosition { get; private set; }
        float from, to, duration, elapsed;
        bool scrolling;

        public void SetDataCount(int dataCount) => DataCount = dataCount;

        public void ScrollTo(int index, float duration)
        {
            from = CurrentPosition;
            to = Math.Max(0, Math.Min(index, DataCount - 1));
            this.duration = duration;
            elapsed = 0;
            scrolling = true;
        }

        void Update()
        {
            if (!scrolling) return;
            elapsed += Time.deltaTime;
            float t = duration <= 0 ? 1 : Mathf.Clamp01(elapsed / duration);
            CurrentPosition = Mathf.Lerp(from, to, t);
            scrolling = t < 1;
            OnUpdatePosition.Invoke(CurrentPosition);
        }
    }

    /// <summary>Pages side by side in a container; GoToScreen moves to a page that exists.</summary>
    public class HorizontalScrollSnap : MonoBehaviour
    {
        public RectTransform _screensContainer;
        public int StartingScreen;
        public int CurrentPage { get; private set; }

        void Awake() => CurrentPage = StartingScreen;

        public void GoToScreen(int screenIndex)
        {
            // Moves to the page at once, whereas the library's snap slides there over several
            // frames; indexes outside the pages are ignored.
            if (screenIndex < 0 || screenIndex >= _screensContainer.childCount) return;
            CurrentPage = screenIndex;
            float pageWidth = ((RectTransform)_screensContainer.GetChild(0)).sizeDelta.x;
            _screensContainer.anchoredPosition = new Vector2(-screenIndex * pageWidth, _screensContainer.anchoredPosition.y);
        }
    }

    /// <summary>A mask whose cut-off (0 to 1) reveals its image.</summary>
    public class SoftMaskScript : MonoBehaviour
    {
        /// <summary>
        /// Only holds the value here, whereas the library's soft mask applies it to what it masks.
        /// </summary>
        public float CutOff;
    }

    /// <summary>After a click the cooldown counts up to its timeout, then the button is ready again.</summary>
    public class CooldownButton : MonoBehaviour, IPointerClickHandler
    {
        public float CooldownTimeout = 5;
        public float CooldownTimeElapsed { get; private set; }
        public bool CooldownActive { get; private set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (CooldownActive) return;
            CooldownActive = true;
            CooldownTimeElapsed = 0;
        }

        void Update()
        {
            if (!CooldownActive) return;
            CooldownTimeElapsed = Math.Min(CooldownTimeElapsed + Time.deltaTime, CooldownTimeout);
            CooldownActive = CooldownTimeElapsed < CooldownTimeout;
        }
    }

    /// <summary>Takes the scroll content's items over from its layout, which it switches off.</summary>
    public class UI_InfiniteScroll : MonoBehaviour
    {
        public readonly List<RectTransform> items = new List<RectTransform>();

        public void Init()
        {
            RectTransform content = GetComponent<ScrollRect>().content;
            items.Clear();
            foreach (Transform item in content) items.Add((RectTransform)item);
            content.GetComponent<HorizontalLayoutGroup>().enabled = false;
            content.GetComponent<ContentSizeFitter>().enabled = false;
        }
    }
}
