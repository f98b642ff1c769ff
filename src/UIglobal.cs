/*
 * Keeps one UI manager across scene loads, and any later copy destroys itself. It tracks the
 * single open panel. OpenUI closes the current panel before opening the new one, and asking for
 * the panel that is already open does nothing.
 */
using UnityEngine;

public class UIglobal : MonoBehaviour
{
	public static UIglobal instance;
	public GameObject loadingObj;
	public UIBase uiGarbage;
	public UICloudSave uiCloudSave;
	public UIBase uiActual;


	protected virtual void Awake()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
			God.uiGlobal = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}
	}
	
	public virtual void OpenUI(UIBase newUI)
	{
		if (newUI != uiActual)
		{
			if (uiActual != null) {
				uiActual.OnUIClose();
				uiActual.gameObject.SetActive(false);
			}
			// OnUIOpen runs before the panel becomes active, so it can fill the texts before the
			// panel appears.
			newUI.OnUIOpen();
			newUI.gameObject.SetActive(true);
			uiActual = newUI;
		}
	}
	
	public virtual void closeActual()
	{
		if (uiActual != null) 
		{
			uiActual.OnUIClose();
			uiActual.gameObject.SetActive(false);
			uiActual = null;
		}
	}

	public void ShowLoading()
	{
		loadingObj.SetActive(true);
	}
	
	public void HideLoading()
	{
		loadingObj.SetActive(false);
	}
}
