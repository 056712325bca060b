// Stand-in for Unity's UnityEngine.EventSystems: the pointer event data and the click handler that UI controls answer.
namespace UnityEngine.EventSystems
{
    public class BaseEventData
    {
        bool m_used;

        public bool used
        {
            get { return m_used; }
        }

        public void Use()
        {
            m_used = true;
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left = 0,
            Right = 1,
            Middle = 2
        }

        public Vector2 position { get; set; }
        public InputButton button { get; set; }
        public int clickCount { get; set; } = 1;
        public GameObject pointerPress { get; set; }
    }

    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public abstract class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }
}
