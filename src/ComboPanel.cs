using UnityEngine;
using System.Collections.Generic;

public class ComboPanel : MonoBehaviour
{
	public List<string> comboItems;

	public UILabel popupLabel;
	public UILabel labelPrefab;
	public UIScrollView scrollView;
	public UIGrid grid;
	public AnimationCurve alphaCurve;
	public CharCreationGUI charGui;
    public UICenterOnChild centerOnChild;
    public string CurrentSelection { get { return currentSelection; } }
	private List<UILabel> labels = new List<UILabel>();
    private bool playSound;
	private string currentSelection;
	private string previousSelection;
		
	/// <summary>
	/// Builds one clickable, draggable label per non-empty item, sorted by name, and selects the
	/// first.
	/// </summary>
	void Start ()
	{
		// for each (the number of items instantiate a new UILabel and add it as a child of the scrollview)
		for (int i = 0; i < comboItems.Count; i++)		
		{	
			if (string.IsNullOrEmpty(comboItems[i])) continue;
				
			UILabel label = (UILabel)Instantiate (labelPrefab);
			label.text = comboItems[i];
			// The GameObject name matches the text, because Setup and CancelClicked find labels by
			// name with FindChild.
			label.name = label.text;
			label.alignment = NGUIText.Alignment.Center;
			label.gameObject.AddComponent<UIDragScrollView>();
			label.gameObject.GetComponent<UIDragScrollView>().scrollView = scrollView;
			label.gameObject.AddComponent<UICenterOnClick>();
			UIEventListener listener = UIEventListener.Get(label.gameObject);
			listener.onClick = OnItemClick; 
			label.transform.parent = scrollView.transform;
			label.transform.localScale = Vector3.one;
			labels.Add (label);
		}
		
		// Sorting happens before Reposition so the grid lays the labels out in alphabetical order.
		labels.Sort(delegate(UILabel _x, UILabel _y)
		{
			return string.Compare (_x.name, _y.name);
		});
		
		// Reposition now, since we are 100% we want our labels sorted..
		if (grid)
			grid.Reposition();
		
		// Select our first item
		if (popupLabel && labels.Count > 0) popupLabel.text = labels[0].text;
		
		// Remove continually snaping when an item changes, but only play the tooltip change when the center on item
		// actually changed and not because we setup via data binding.
		if (centerOnChild)
			centerOnChild.onFinished = OnItemCenter;
	}
	
	/// <summary>
	/// Labels fade with vertical distance from this panel: a label 1 unit away gets curve input
	/// 0.5, and 2 or more units gives 0.
	/// </summary>
	void Update () 
	{
		// iterate through labels
		for (int i = 0; i < labels.Count; i++)	
		{
			// calculate alpha from the distance to the center, between 0 and 1
			float alpha = Mathf.Clamp(1 - Mathf.Abs(transform.position.y - labels[i].transform.position.y) / 2, 0, 1);
			// set alpha based on curve..
			labels[i].alpha = alphaCurve.Evaluate(alpha);
		}
	}
	
	public void SetupSingle() {
		if (centerOnChild) {
			// Reads centeredObject without a null check, so a child must already be centred.
			previousSelection = centerOnChild.centeredObject.name;
			charGui.PopupUpdate(previousSelection, false);
		}
	}
	
	/// <summary>
	/// Empty names and names with no matching label change nothing.
	/// </summary>
	public void Setup(string item)
	{
		if (string.IsNullOrEmpty(item)) return;
			
		if (centerOnChild)
		{				
			Transform trans = scrollView.transform.FindChild(item);
			if (trans)
			{
				centerOnChild.CenterOn(trans);				
				
				currentSelection = item;
				previousSelection = currentSelection;
				popupLabel.text = currentSelection;
				charGui.PopupUpdate(currentSelection, false);
				// Stops the OnItemCenter callback raised by this CenterOn from playing a sound.
				playSound = false;
			}
		}
	}
	
	public void DoneClicked()
	{
		if (centerOnChild) {
			currentSelection = centerOnChild.centeredObject.name;
            popupLabel.text = currentSelection;
            charGui.PopupUpdate(currentSelection, false);
        }
	}
	
	public void CancelClicked()
	{
		// Restores the selection made when the picker opened or Done was last confirmed in Setup.
		currentSelection = previousSelection;
		if (centerOnChild)
		{			
			Transform trans = scrollView.transform.FindChild(currentSelection);
			if (trans)
			{
				centerOnChild.CenterOn(trans);				
			}
		}
		
		if (charGui) {
			charGui.PopupUpdate(previousSelection, false);
		}
	}
		
	private void OnItemCenter()
	{
		currentSelection = centerOnChild.centeredObject.name;
		
		if (charGui && playSound) {
			charGui.PopupUpdate(currentSelection, true);
        }
        
        // The first centre callback is always silent; later ones play the sound.
        playSound = true;
	}
	
	void OnItemClick(GameObject _gameObject)
	{		
		if (_gameObject != null) {
			currentSelection = _gameObject.name;
			if (charGui) {
				charGui.PopupUpdate(currentSelection, true);
			}
		}
	}
}
