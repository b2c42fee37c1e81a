using UnityEngine;

/// <summary>
/// This class manages the <c>UISprite</c>'s behaviour based on whether it was clicked or not. 
/// </summary>
public class ToolButton : MonoBehaviour 
{
	/// <summary> A <c>bool</c> value indicating if the user is currently using this <c>UISprite</c>.</summary>
	public bool isActive = false;
	/// <summary> The current pet's part container with all applicable UI elements. </summary>
	public UIPanel partPanel;
	/// <summary> The current pet's tool container with all applicable UI elements. </summary>
	public UIPanel toolPanel;
	/// <summary> The current pet's paint container with all applicable UI elements. </summary>
	public UIPanel paintPanel;
	/// <summary> The paint button that is reset when the paint panel is toggled. </summary>
	public PaintButton paintButton;
	/// <summary> The character creation GUI. </summary>
	public CharCreationGUI gui;
	/// <summary> The <c>ToolButton</c>'s default <c>UISprite</c> element. </summary>
	public UISprite toolSprite = null;
	/// <summary> The <c>ToolButton</c>'s selected <c>UISprite</c> element. </summary>
	public UISprite checkmarkSprite = null;

	/// <summary>
	/// Sets this instance to the specified Boolean.
	/// </summary>
	/// <param name='_isActive'> An indicator passed in depending on whether our mouse is hovering over the 
	/// <c>Collider</c> of this object or not</param>.
	public void SetActive(bool _isActive)
	{
		// Sprite visibility is set from the incoming value, then isActive is stored inverted, so
		// after the call isActive is the opposite of the argument.
		isActive = _isActive;
		
		if (isActive)
		{
			toolSprite.gameObject.SetActive(true);
			checkmarkSprite.gameObject.SetActive(false);
			isActive = false;
		}
		else
		{
			toolSprite.gameObject.SetActive(false);
			checkmarkSprite.gameObject.SetActive(true);
			isActive = true;
		}
	}

	/// <summary>
	/// Called when the user clicks the <c>Collider</c>.
	/// </summary>
	void OnClick()
	{
		// isActive is toggled first, because each panel toggle below reads the new value.
		ToggleIsActive();
		TogglePartPanel();
		ToggleToolPanel();
		TogglePaintPanel();
	}

	/// <summary>
	/// Toggles whether the cursor is over the <c>Collider</c> of this object or not.
	/// </summary>
	void ToggleIsActive()
	{
		if (isActive)
		{
			toolSprite.gameObject.SetActive(true);
			checkmarkSprite.gameObject.SetActive(false);
			isActive = false;
		}
		else
		{
			toolSprite.gameObject.SetActive(false);
			checkmarkSprite.gameObject.SetActive(true);
			isActive = true;
		}
	}

	/// <summary>
	/// Toggles the part panel depending on whether the user clicks this object or not.
	/// </summary>

	void TogglePartPanel()
	{		
		// The part panel is only ever hidden here and is never shown again by this button.
		if (partPanel != null && isActive)
		{
			NGUITools.SetActive(partPanel.gameObject, false);
		}
	}

	/// <summary>
	/// Toggles the paint panel depending on whether the user clicks this object or not.
	/// </summary>
	void TogglePaintPanel()
	{
		if (paintPanel != null)
		{
			// paintButton must be assigned whenever paintPanel is, and it is reset on every click
			// whether the panel opens or closes.
			paintButton.ResetButton();
			NGUITools.SetActive(paintPanel.gameObject, isActive);
		}
	}

	/// <summary>
	/// Toggles the tool panel depending on whether the user clicks this object or not.
	/// </summary>
	void ToggleToolPanel()
	{
		if (toolPanel != null)
		{
			NGUITools.SetActive(toolPanel.gameObject, isActive);
		}
	}
}
