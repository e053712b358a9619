using UnityEngine;
using UnityEngine.UI ;
using System.Collections.Generic;
using UnityEngine.Events;
using Privador.UI;

public class HudUIDescription : SingleTon<HudUIDescription> {
	public GameObject someObject;

	/// <summary>
	//	Temperory Storage Variables
	/// </summary>
	private GameObject parentObject; 
	private GameObject childObject;
	private int index;
	private Vector3 position;
	private GameObject uiToLoad;
	UnityAction _currentAction;


	private static Dictionary<string,int> li;
	
	void OnEnable () {
	
	}

	// Update is called once per frame
	void Update () {
	}
	public void HighLightElement(GameObject element)
	{
		GameObject uiToLight = Initialize (element);
		HighLightElementWithDescription (uiToLight, Vector3.zero, string.Empty);
	}
	public void HighLightElement(GameObject element, string description, UnityAction action)
   {
		 GameObject uiToLight = Initialize (element);
		 HighLightElementWithDescription (uiToLight,Vector3.zero, description, action);
	}


	/// <summary>
	/// Saves the parent, sibling index and anchored position that RevertUiPosition restores. The
	/// element needs a parent and a RectTransform. Calling again before Close overwrites this saved
	/// state.
	/// </summary>
	private GameObject Initialize(GameObject element)
	{
		parentObject =  element.transform.parent.gameObject;
		childObject =   element;
		index =  element.transform.GetSiblingIndex();
		position = element.transform.GetComponent<RectTransform> ().anchoredPosition;
		return element;
	}
	public void RevertUIPosition()
	{
		if (childObject != null) {
			RevertUiPosition (childObject);
		}
	}
	private void RevertUiPosition(GameObject uiObject)
	{
		uiObject.transform.SetParent (parentObject.transform);
		uiObject.transform.SetSiblingIndex (index);
		uiObject.transform.GetComponent<RectTransform> ().anchoredPosition = position;
		// The element is moved back out first, because destroying the overlay while the element
		// was still a child would destroy it too.
		Destroy (uiToLoad);
		childObject = null;
	}
	/// <summary>
	//	Change UI Position By bringing it to the front most layer
	/// </summary>
	public void HighLightElementWithDescription(GameObject uiObject,Vector3 offset, string description, UnityAction action = null)
	 {	

		GameObject uiDescription =  Resources.Load("UI/UIDescription") as GameObject; 

		uiToLoad =  Instantiate (uiDescription, transform.position,uiDescription.transform.rotation) as GameObject;
		//Move  ParentUI to invisible  ui Layer bring that to front and move back when done
        
		Button button =  uiToLoad.GetComponentInChildren<Button>() ;
		if (button != null) {
			button.onClick.AddListener (() => {
				OnClick(button);
			});
		}
		uiToLoad.transform.SetParent(transform);
		uiToLoad.transform.SetAsLastSibling();

		UIUtil.SetPivotAndAnchors (uiToLoad.GetComponent<RectTransform> (), new Vector2 (0.5f, 0.5f), Vector2.zero, Vector2.one);
		// With anchors spanning zero to one, a zero size makes the overlay fill this object.
		uiToLoad.GetComponent<RectTransform>().sizeDelta = new Vector2(0,0);
		uiToLoad.transform.localScale = Vector3.one;


		// As a child of the last-sibling overlay, the element draws above the rest of this UI.
		uiObject.transform.SetParent(uiToLoad.transform);
		
		Text descriptionText = uiToLoad.transform.Find("Image/Text").GetComponent<Text>();
		descriptionText.text  = description;

		_currentAction = action; 
   }

	public void OnClick(Button button) {
	   
		switch (button.name) {
			case "Close":
				Close();
				break;
		}
	}

	public void Close() {
		
		// Invoke any action if we have for this popd up
		UnityAction action = _currentAction;
		_currentAction = null;
		RevertUIPosition ();
		if (action != null) {
			// The action runs after the element is put back, and only once, so it may highlight
			// another element.
			action.Invoke();
		}


	}
	public bool IsAnyPopUpActive()
	{
		return childObject != null;
	}
}
