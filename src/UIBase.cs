using UnityEngine;

/// <summary>
/// A panel that UIControllerBase opens and closes; the hooks run before it is shown or hidden.
/// </summary>
public class UIBase : MonoBehaviour {

	public virtual void OnUIOpen(){
	}

	public virtual void OnUIClose(){
	}

	public virtual void ButtonCloseUI(){
		God.ui.closeActual();
	}
}
