// Stand-in for Unity UI's Selectable, Button, Toggle and Slider: interactable controls whose events really call their listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;

        public virtual bool IsInteractable()
        {
            // Only the interactable flag counts in this stub; Unity's Selectable also returns
            // false when an enclosing CanvasGroup disallows interaction.
            return interactable;
        }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        /// <summary>A left click on an active, interactable button calls the onClick listeners.</summary>
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        bool m_isOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Setting a different value calls the onValueChanged listeners with it.</summary>
        public bool isOn
        {
            get { return m_isOn; }
            set
            {
                if (m_isOn == value)
                {
                    return;
                }
                m_isOn = value;
                onValueChanged.Invoke(value);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || !IsInteractable())
            {
                return;
            }
            isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float m_value;
        float m_minValue;
        float m_maxValue = 1f;

        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        /// <summary>
        /// Setting this leaves the current value as it is in this stub. In Unity, changing
        /// wholeNumbers re-applies the value, so turning it on rounds the value and can call
        /// onValueChanged.
        /// </summary>
        public bool wholeNumbers { get; set; }

        public float minValue
        {
            get { return m_minValue; }
            set
            {
                m_minValue = value;
                this.value = m_value;
            }
        }

        public float maxValue
        {
            get { return m_maxValue; }
            set
            {
                m_maxValue = value;
                this.value = m_value;
            }
        }

        /// <summary>Kept within min..max (rounded for whole numbers); a change calls the onValueChanged listeners.</summary>
        public float value
        {
            get { return m_value; }
            set
            {
                float v = Mathf.Clamp(value, m_minValue, m_maxValue);
                if (wholeNumbers)
                {
                    v = Mathf.Round(v);
                }
                if (v == m_value)
                {
                    return;
                }
                m_value = v;
                onValueChanged.Invoke(v);
            }
        }
    }
}
