// Stand-in for the Unity engine's UI and event system, not the engine: the panel's controls hold
// their values; nothing is drawn.
namespace UnityEngine.EventSystems {
	public class PointerEventData {
	}
	
	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}
	
	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}
	
	public interface IPointerClickHandler {
		void OnPointerClick (PointerEventData eventData);
	}
	
	public class UIBehaviour : MonoBehaviour {
		public bool IsActive () {
			return enabled && gameObject.activeInHierarchy;
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : EventSystems.UIBehaviour {
		public Color color;
	}
	
	public class Text : Graphic {
		public string text = "";
	}
	
	public class Image : Graphic {
	}
	
	public class Selectable : EventSystems.UIBehaviour {
		public void Select () {
		}
	}
	
	public class Toggle : Selectable {
		public bool isOn;
	}
	
	public class Slider : Selectable {
		public float value, minValue, maxValue = 1f;
	}
	
	public class Dropdown : Selectable {
		public int value;
		GameObject list;
		
		/// <summary>
		/// Opens the option list as a child object with its own Canvas, unless it is open already.
		/// </summary>
		public void Show () {
			if(list) return;
			list = new GameObject("DropdownList");
			list.transform.SetParent(transform);
			list.AddComponent<Canvas>();
		}
	}
}
