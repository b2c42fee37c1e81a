using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A class used to modify the :pet": script based on the player's input with the <c>UIElements</c>.
/// </summary>
public class PetPart : MonoBehaviour 
{	
	/// <summary> An instantiation for the the :pet"s script, so we can pass the default pet data to the attached <c>UIElement</c>."/></summary>
	public static Pet pet = null;
	/// <summary> Indicates if we'll be updating the part's position. </summary>
	public bool updatePosition = false;
	/// <summary> Indicates if we'll be updating the part's rotation. </summary>
	public bool updateRotation = false;
	/// <summary> The current part's name in the sprite library. </summary>
	public string petPartName;
	/// <summary> The current atlas name for the Unity sprite library. </summary>
	public string atlasName;
	/// <summary> The pivot point for the current <c>UIElement</c>."/></summary>
	public Vector2 pivot;
	/// <summary> The current/pre-defined part's starting translation information. </summary>
	public Vector2 partTranslation;
	/// <summary> The current/pre-defined rotation angle for the <c>UISlider</c>."/></summary>
	public float rotation;
	/// <summary> The part's previous rotation.</summary>
	public float prevRotation;
	/// <summary> The part's previous scale.</summary>
	public float prevScale;
	/// <summary> The pre-defined width position for the current <c>UIElement</c>."/></summary>
	public float preDefWidth;
	/// <summary> The width-dimension's minimum boundary value for the current <c>UIElement</c>."/></summary>
	public float minWidth;
	/// <summary> The width-dimension's maximum boundary value for the current <c>UIElement</c>."/></summary>
	public float maxWidth;
	/// <summary> The pre-defined height position for the current <c>UIElement</c>."/></summary>
	public float preDefHeight;
	/// <summary> The height-dimension's minimum boundary value for the current <c>UIElement</c>."/></summary>
	public float minHeight;
	/// <summary> The height-dimension's maximum boundary value for the current <c>UIElement</c>."/></summary>
	public float maxHeight;
	/// <summary> The pre-defined rotation angle for the current <c>UIElement</c>."/></summary>
	public float preDefRotation;
	/// <summary> The rotation's minimum angle for the current <c>UIElement</c>."/></summary>
	public float minRotation;
	/// <summary> The rotation's maximum angle for the current <c>UIElement</c>."/></summary>
	public float maxRotation;
	/// <summary> The pre-defined scale for the current <c>UIElement</c>."/></summary>
	public float preDefScale;
	/// <summary> The scale's minimum boundary value for the current <c>UIElement</c>."/></summary>
	public float minScale;
	/// <summary> The scale's maximum boundary value for the current <c>UIElement</c>."/></summary>
	public float maxScale;
	/// <summary> Indicates if the part has editable scaling. </summary>
	public bool canScale;
	/// <summary> A reference to the pet's head collider.</summary>
	public Transform headCollider;
	/// <summary> The <c>minWidth</c> value. </summary>
	private float minX;
	/// <summary> The <c>maxWidth</c> value. </summary>
	private float maxX;
	/// <summary> The <c>minHeight</c> value. </summary>
	private float minY;
	/// <summary> The <c>maxHeight</c> value. </summary>
	private float maxY;	

	/// <summary> The minimum boundary for a pet's whiskers' height.</summary>
	public static float whiskersHeightMin;

	/// <summary> The minimum boundary for a pet's nose width.</summary>
	public static float noseWidthMin;

	/// <summary> The maximum boundary for a pet's nose width.</summary>
	public static float noseWidthMax;

	/// <summary> The minimum boundary for a pet's nose rotation.</summary>
	public static float noseRotationMin;

	/// <summary> The maximum boundary for a pet's nose rotation.</summary>
	public static float noseRotationMax;

	/// <summary> The minimum boundary for a pet's mouth width.</summary>
	public static float mouthWidthMin;

	/// <summary> The maximum boundary for a pet's mouth width.</summary>
	public static float mouthWidthMax;

	/// <summary> The minimum boundary for a pet's mouth height.</summary>
	public static float mouthHeightMin;

	/// <summary> The minimum boundary for a pet's mouth rotation.</summary>
	public static float mouthRotationMin;

	/// <summary> The maximum boundary for a pet's mouth rotation.</summary>
	public static float mouthRotationMax;

	/// <summary> The minimum boundary for a pet's head width.</summary>
	public static float headWidthMin;

	/// <summary> The maximum boundary for a pet's head width.</summary>
	public static float headWidthMax;
	
	/// <summary> The minimum boundary for a pet's head height.</summary>
	public static float headHeightMin;

	/// <summary> The maximum boundary for a pet's head height.</summary>
	public static float headHeightMax;

	/// <summary> The minimum boundary for a pet's head rotation.</summary>
	public static float headRotationMin;

	/// <summary> The maximum boundary for a pet's head rotation.</summary>
	public static float headRotationMax;

	/// <summary> The minimum boundary for a pet's body width.</summary>
	public static float bodyWidthMin;

	/// <summary> The maximum boundary for a pet's body width.</summary>
	public static float bodyWidthMax;
	
	/// <summary> The minimum boundary for a pet's body height.</summary>
	public static float bodyHeightMin;

	/// <summary> The maximum boundary for a pet's body height.</summary>
	public static float bodyHeightMax;

	/// <summary> The minimum boundary for a pet's body rotation.</summary>
	public static float bodyRotationMin;

	/// <summary> The maximum boundary for a pet's body rotation.</summary>
	public static float bodyRotationMax;

	/// <summary> The minimum boundary for a pet's tail width.</summary>
	public static float tailWidthMin;

	/// <summary> The minimum boundary for a pet's tail rotation.</summary>
	public static float tailRotationMin;

	/// <summary> The maximum boundary for a pet's tail rotation.</summary>
	public static float tailRotationMax;
		
	/// <summary> The body's texture width -- useful for when we want to 'fill' a texture in its <c>UVRect</c>. This also allows side-arms to work, and heads to move relative to the body.</summary>
	public static float bodyTextureWidth = 1.0f;

	/// <summary> The clothing body's texture width. </summary>
	public static float clothingBodyWidth = 1.0f;

	/// <summary> The minimum boundary for a pet's arm width.</summary>
	public static float armWidthMin = 0.5f;

	/// <summary> The maximum boundary for a pet's arm width.</summary>
	public static float armWidthMax = 0.68f;

	/// <summary> The minimum boundary for a pet's arm height.</summary>
	public static float armHeightMin = 0.4f;

	/// <summary> The maximum boundary for a pet's arm height.</summary>
	public static float armHeightMax = 0.6f;

	/// <summary> The minimum boundary for a pet's arm rotation.</summary>
	public static float armRotationMin = 60f;

	/// <summary> The maximum boundary for a pet's arm rotation.</summary>
	public static float armRotationMax = 65f;
	
	/// <summary> The minimum boundary for a pet's arm scale.</summary>
	public static float armScaleMin = 0.8f;

	/// <summary> The maximum boundary for a pet's arm scale.</summary>
	public static float armScaleMax = 1.1f;

	/// <summary> The minimum boundary for a pet's foot width.</summary>
	public static float footWidthMin = 0.1f;

	/// <summary> The maximum boundary for a pet's foot width.</summary>
	public static float footWidthMax = 0.4f;

	/// <summary> The minimum boundary for a pet's foot height.</summary>
	public static float footHeightMin = -0.8f;

	/// <summary> The maximum boundary for a pet's foot height.</summary>
	public static float footHeightMax = 0.3f;
	
	/// <summary> The minimum boundary for a pet's foot rotation.</summary>
	public static float footRotationMin = -25f;

	/// <summary> The maximum boundary for a pet's foot rotation.</summary>
	public static float footRotationMax = 10f;

	/// <summary> The minimum boundary for a pet's foot scale.</summary>
	public static float footScaleMin = 0.7f;

	/// <summary> The maximum boundary for a pet's foot scale.</summary>
	public static float footScaleMax = 1.3f;

	/// <summary> The minimum boundary for a pet's eye width.</summary>
	public static float eyeWidthMin = 0.25f;

	/// <summary> The maximum boundary for a pet's eye width.</summary>
	public static float eyeWidthMax = 0.55f;

	/// <summary> The minimum boundary for a pet's eye height.</summary>
	public static float eyeHeightMin = -0.1f;

	/// <summary> The maximum boundary for a pet's eye height.</summary>
	public static float eyeHeightMax = 0.35f;

	/// <summary> The minimum boundary for a pet's eye rotation.</summary>
	public static float eyeRotationMin = -50f;

	/// <summary> The maximum boundary for a pet's eye rotation.</summary>
	public static float eyeRotationMax = 50f;

	/// <summary> The minimum boundary for a pet's eye scale.</summary>
	public static float eyeScaleMin = 0.4f;

	/// <summary> The maximum boundary for a pet's eye scale.</summary>
	public static float eyeScaleMax = 1.5f;

	/// <summary> The minimum boundary for a pet's ear width.</summary>
	public static float earWidthMin = 0.31f;

	/// <summary> The maximum boundary for a pet's ear width.</summary>
	public static float earWidthMax = 0.51f;

	/// <summary> The minimum boundary for a pet's ear height.</summary>
	public static float earHeightMin = 0.86f;

	/// <summary> The maximum boundary for a pet's ear height.</summary>
	public static float earHeightMax = 0.86f;	

	/// <summary> The minimum boundary for a pet's ear rotation.</summary>
	public static float earRotationMin = -25f;

	/// <summary> The maximum boundary for a pet's ear rotation.</summary>
	public static float earRotationMax = 25f;

	/// <summary> The minimum boundary for a pet's ear scale.</summary>
	public static float earScaleMin = 0.8f;

	/// <summary> The maximum boundary for a pet's ear scale.</summary>
	public static float earScaleMax = 1.2f;

	/// <summary> The minimum boundary for a pet's whiskers' width.</summary>
	public static float whiskersWidthMin =0.1f;

	/// <summary> The maximum boundary for a pet's whiskers' width.</summary>
	public static float whiskersWidthMax = 0.85f;

	/// <summary> The maximum boundary for a pet's whiskers' height.</summary>
	public static float whiskersHeightMax = 0.55f;

	/// <summary> The minimum boundary for a pet's whiskers' rotation.</summary>
	public static float whiskersRotationMin = -90f;

	/// <summary> The maximum boundary for a pet's whiskers' rotation.</summary>
	public static float whiskersRotationMax = 90f;

	/// <summary> The minimum boundary for a pet's whiskers' scale.</summary>
	public static float whiskersScaleMin = 0.1f;

	/// <summary> The maximum boundary for a pet's whiskers' scale.</summary>
	public static float whiskersScaleMax = 1.5f;	

	/// <summary> The minimum boundary for a pet's nose height.</summary>
	public static float noseHeightMin = 0.1f;

	/// <summary> The maximum boundary for a pet's nose height.</summary>
	public static float noseHeightMax = 0.7f;

	/// <summary> The minimum boundary for a pet's nose scale.</summary>
	public static float noseScaleMin = 0.4f;

	/// <summary> The maximum boundary for a pet's nose scale.</summary>
	public static float noseScaleMax = 1.2f;

	/// <summary> The maximum boundary for a pet's mouth height.</summary>
	public static float mouthHeightMax = 0.6f;

	/// <summary> The minimum boundary for a pet's mouth scale.</summary>
	public static float mouthScaleMin = 0.7f;

	/// <summary> The maximum boundary for a pet's mouth scale.</summary>
	public static float mouthScaleMax = 1.2f;

	/// <summary> The minimum boundary for a pet's head scale.</summary>
	public static float headScaleMin = 0.9f;

	/// <summary> The maximum boundary for a pet's head scale.</summary>
	public static float headScaleMax = 1.1f;

	/// <summary> The minimum boundary for a pet's body scale.</summary>
	public static float bodyScaleMin = 1.0f;

	/// <summary> The maximum boundary for a pet's body scale.</summary>
	public static float bodyScaleMax = 1.0f;

	/// <summary> The maximum boundary for a pet's tail width.</summary>
	public static float tailWidthMax = 0.2f;

	/// <summary> The minimum boundary for a pet's tail height.</summary>
	public static float tailHeightMin = -0.2f;

	/// <summary> The maximum boundary for a pet's tail height.</summary>
	public static float tailHeightMax = 0.2f;

	/// <summary> The minimum boundary for a pet's tail scale.</summary>
	public static float tailScaleMin = 0.7f;

	/// <summary> The maximum boundary for a pet's tail scale.</summary>
	public static float tailScaleMax = 1.2f;

	/// <summary> A list of names for the different bones associated with this element.</summary>
	public List<string> boneNames;
	/// <summary> The translation in the X-dimension. </summary>
	public float xTrans;
	/// <summary> The translation in the Y-dimension. </summary>
	public float yTrans;
	/// <summary> The list of transforms a UIElement is associated with.</summary>
	public List<Transform> partTransforms;
	/// <summary> The ID associated with the texture element. </summary>
	public int nameID = -1;
	/// <summary> The <c>Color</c>for the current part (R, G, B, and alpha). </summary>
	public Color color = Color.white;
	/// <summary> The scale for the <c>SpriteRenderer</c>"/></summary>
	public float scale = 1.0f;

	/// <summary>
	/// Called when the script is loaded. 
	/// Used to initialize <c>Pet</c> information and initialize clamping information for the <c>UISliders</c>.
	/// </summary>
	void Awake()
	{		
		// Awake runs Setup, so the shared static pet is looked up by the "Pet" tag before any
		// slider or click handler reaches it; if no object carries that tag, the lookup throws.
		Setup();
	}

	/// <summary>
	/// Adds each bone's stored rotation to its sprite's current rotation.
	/// </summary>
	public void PartUpdate()
	{
		// Each bone's stored rotation is added to its sprite's current z angle, so calling this
		// twice in a row doubles the offset rather than setting it.
		for (int i = 0; i < boneNames.Count; i++)
		{
			if (pet != null)
			{
				SpriteRenderer spriteRenderer = pet.spriteBones.Find(x => x.name.Equals(boneNames[i]));
				PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));
				spriteRenderer.transform.localRotation = Quaternion.AngleAxis(partData.rotation + spriteRenderer.transform.localRotation.eulerAngles.z, Vector3.forward);
			}
			else
			{
				// When pet is still null this pass only fetches it and rotates nothing; bones are
				// rotated only from the next pass once pet is set.
				GameObject petObject = GameObject.FindGameObjectWithTag("Pet");
				pet = petObject.GetComponent<Pet>();
			}
		}
	}

	/// <summary>
	/// Setup this instance.
	/// </summary>
	private void Setup()
	{
		if (pet == null)
		{
			GameObject petObject = GameObject.FindGameObjectWithTag("Pet");
			pet = petObject.GetComponent<Pet>();
		}
		
		// Pivot and color are reset on every Setup, so values set in the inspector for these two
		// fields do not survive Awake.
		pivot = Vector2.zero;
		color = Color.white;

		SetupClamps();
	}

	/// <summary>
	/// Converts the current part's information to a <c>PetPartData</c>.
	/// </summary>
	/// <returns> A <c>PetPartData</c> containing all of the part's information.</returns>
	public PetPartData ToPetPartData()
	{
		return ToPetPartData(0);
	}
	/// <summary>
	/// Converts the current part's information to a <c>PetPartData</c>.
	/// </summary>
	/// <returns> A <c>PetPartData</c> containing all of the part's information.</returns>
	public PetPartData ToPetPartData(int _boneIndex)
	{	
		// Without bone names the part falls back to its own object name as a single bone, so index
		// 0 is the only valid _boneIndex in that case.
		if (boneNames == null)
		{
			boneNames = new List<string>();
			boneNames.Add(name);
		}

		// xTrans and yTrans are passed both as the translation vector and as the separate x and y
		// values; partTranslation is not used here.
		return new PetPartData(boneNames[_boneIndex], atlasName, nameID, pivot, new Vector2(xTrans, yTrans), rotation, scale, color.r, color.g, color.b, xTrans, yTrans);
	}

	/// <summary>
	/// Called when the user clicks the <c>UIElement</c>.
	/// </summary>
	public void OnClick()
	{
		// The part is pushed to the pet before the clamps are rebuilt, so this push still uses the
		// clamp values that were set before the click.
		UpdatePart(false);
		SetupClamps();
	}
	/// <summary>
	/// Updates the part based on the information in the inspector.
	/// </summary>
	public void UpdatePart(bool _updateColor)
	{
		if (pet == null)
		{
			GameObject petObject = GameObject.FindGameObjectWithTag("Pet");
			pet = petObject.GetComponent<Pet>();
		}

		Debug.Log("CLICKING: " + boneNames[0]);
		if (pet != null)
		{
			for (var i = 0; i < boneNames.Count; i++)
			{
				// This keeps rotation non-negative, for example -30 becomes 30, before the part
				// data is built.
				rotation = Mathf.Max(rotation, rotation * -1);
				
				// Inner, Clothing and Mouth bones keep their own color; other bones take the GUI's
				// color for the first bone name, so a mirrored pair shares one color.
				if (!_updateColor && !boneNames[i].Contains("Inner") && !boneNames[i].Contains("Clothing") && !boneNames[i].Contains("Mouth"))
				{
					color = CharCreationGUI.GetColor(boneNames[0]);
				}

				pet.SetPetPart(ToPetPartData(i), updatePosition, updateRotation, true);
			}
		}
		
		// Inner and Clothing parts never become the GUI's current part, so sliders keep acting on
		// the last part selected before them.
		if (!boneNames[0].Contains("Inner") && !boneNames[0].Contains("Clothing"))
		{
			CharCreationGUI.currentPetPart = this;
		}
	}

	/// <summary>
	/// Sets the part's translation.
	/// </summary>
	/// <param name='_trans'>The translation value (x, y).</param>
	public void SetPartTranslation(Vector2 _trans)
	{
		partTranslation = _trans;
		transform.localPosition = partTranslation;
	}

	/// <summary>
	/// Modifies the part's translation position in regards to the <c>UIElement</c> values.
	/// </summary>
	public void PartTranslation()
	{
		if (boneNames == null)
		{
			boneNames = new List<string>();
			boneNames.Add(transform.name);

			// A name ending in L or R gets its mirror bone added, for example "EarL" also drives
			// "EarR". TrimEnd strips every trailing L, so a base name that itself ends in L loses
			// that letter too.
			if (transform.name.EndsWith("L"))
			{
				boneNames.Add(transform.name.TrimEnd('L') + "R");
			}
			else if (transform.name.EndsWith("R"))
			{
				boneNames.Add(transform.name.TrimEnd('R') + "L");
			}

			SetupClamps();
		}

		for (int i = 0; i < boneNames.Count; i++)
		{
			PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));
			if (partData != null)
			{
				partData.partTranslation = partTranslation;
			
				// partTransforms is filled lazily, a bone at a time, and positions are written once
				// it holds a transform for every bone name, from the call that fills it on.
				if (partTransforms == null)
				{
					partTransforms = new List<Transform>();
				}

				if (partTransforms.Count < boneNames.Count)
				{
					partTransforms.Add(pet.spriteBones.Find(x => x.name.Equals(boneNames[i])).transform);
				}

				if (partTransforms.Count >= boneNames.Count)
				{
					foreach (Transform _transform in partTransforms)
					{
						_transform.localPosition = partTranslation;
						if (_transform.name.EndsWith("L"))
						{
							// Left-side parts mirror the x translation so both sides move
							// symmetrically about the centre line.
							_transform.localPosition = new Vector3(-_transform.localPosition.x, _transform.localPosition.y, _transform.localPosition.z);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Modifies the part's translation position in regards to the <c>UIElement</c> values.
	/// </summary>
	public void PartTranslation(Vector2 _scrollValue)
	{
		// Maps a 0..1 slider value into the width and height range, for example 0.5 with minWidth
		// 0.25 and maxWidth 0.55 gives x = 0.4.
		partTranslation = new Vector2(_scrollValue.x * (maxWidth - minWidth) + minWidth, _scrollValue.y * (maxHeight - minHeight) + minHeight);
		PartTranslation();
	}
	
	/// <summary>
	/// Sets the part's rotation.
	/// </summary>
	/// <param name='_rotation'>The rotation value.</param>
	public void SetPartRotation(float _rotation)
	{
		// When the minimum and maximum are equal the slider has no range and the rotation is left
		// unchanged.
		if (minRotation != maxRotation)
		{
			rotation = _rotation * (maxRotation - minRotation) + minRotation;
			for (int i = 0; i < boneNames.Count; i++)
			{
				SpriteRenderer spriteRenderer = pet.spriteBones.Find(x => x.name.Equals(boneNames[i]));

				int mirrorValue = 1;
				
				if (boneNames[i].EndsWith("L"))
				{
					mirrorValue = -1;
				}
				
				if (spriteRenderer != null)
				{
					// Left bones get the negated angle, so a pair rotates as mirror images. This
					// sets the world rotation, not the local one.
					spriteRenderer.transform.rotation = Quaternion.AngleAxis(-rotation * mirrorValue, Vector3.forward);
				}

				PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));
				
				if (partData != null)
				{
					partData.rotation = rotation * mirrorValue;
				}
			}
		}
	}
	
	/// <summary>
	/// Modifies the part's rotation in regards to the <c>UIElement</c> values.
	/// </summary>
	public void PartRotation()
	{
		for (int i = 0; i < boneNames.Count; i++)
		{
			PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));
			
			if (partData != null)
			{
				partData.rotation = rotation;
			}
			
			// SetPartRotation takes a 0..1 slider fraction and maps it back to this angle.
			SetPartRotation((rotation - minRotation) / (maxRotation - minRotation));
		}
	}
	
	/// <summary>
	/// Modifies the part's rotation in regards to the <c>UIElement</c> values.
	/// </summary>
	/// <param name='_rotation'>The new rotation value -- based on percentage of min/max.</param>
	public void PartRotation(float _rotation)
	{
		if (minRotation != maxRotation)
		{
			rotation = _rotation * (maxRotation - minRotation) + minRotation;
			// Rotation is clamped to its range before it is applied to the bones.
			CheckRotation();
			PartRotation();
		}
	}

	/// <summary>
	/// Sets the part's scale.
	/// </summary>
	/// <param name='_scale'>The scale value.</param>
	public void SetPartScale(float _scale)
	{
		scale = _scale * (maxScale - minScale) + minScale;
		PartScale();
	}

	/// <summary>
	/// Changes the part's scale based on the <c>UISlider</c>'s values.
	/// </summary>
	public void PartScale()
	{
		for (int i = 0; i < boneNames.Count; i++)
		{
			PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));

			if (partData != null)
			{			
				// Scale is written once every bone has a cached transform, from the call that
				// caches the last one on.
				if (partTransforms.Count < boneNames.Count)
				{
					partTransforms.Add(pet.spriteBones.Find(x => x.name.Equals(boneNames[i])).transform);
				}

				if (partTransforms.Count >= boneNames.Count)
				{
					foreach (Transform _transform in partTransforms)
					{
						int mirrorValue = 1;
						
						if (_transform.name.EndsWith("L"))
						{
							mirrorValue = -1;
						}
		
						// Left-side transforms get a negative x scale, which flips the sprite
						// horizontally to mirror the right side.
						_transform.localScale = new Vector3(mirrorValue * scale, scale, scale);
					}
				}
			}
		}
	}

	/// <summary>
	/// Changes the part's scale based on the <c>UISlider</c>'s values.
	/// </summary>
	public void PartScale(float _scale)
	{
		// Maps a 0..1 slider value onto the scale range, for example 0.5 with scale 0.8..1.2 gives
		// 1.0.
		scale = _scale * (maxScale - minScale) + minScale;
		PartScale();
	}

	/// <summary>
	/// Changes the part's color.
	/// </summary>
	/// <param name='_color'>The color.</param>
	public void PartColor(Color _color)
	{
		color = _color;

		for (int i = 0; i < boneNames.Count; i++)
		{
			// Every bone name is expected to have part data on the pet; a missing entry makes Find
			// return null and the next line throws.
			PetPartData partData = pet.petParts.Find(x => x.boneName.Equals(boneNames[i]));
			partData.red = color.r;
			partData.green = color.g;
			partData.blue = color.b;
		}

	}

	/// <summary>
	/// Checks the width boundaries.
	/// </summary>
	public void CheckWidth()
	{
		if (partTranslation.x > maxWidth)
		{
			partTranslation = new Vector2(maxWidth, partTranslation.y);
		}
		else if (partTranslation.x < minWidth)
		{
			partTranslation = new Vector2(minWidth, partTranslation.y);
		}
	}

	/// <summary>
	/// Checks the height boundaries.
	/// </summary>
	public void CheckHeight()
	{
		if (partTranslation.y > maxHeight)
		{
			partTranslation = new Vector2(partTranslation.x, maxHeight);
		}
		else if (partTranslation.y < minHeight)
		{
			partTranslation = new Vector2(partTranslation.x, minHeight);
		}
	}

	/// <summary>
	/// Checks the rotation boundaries.
	/// </summary>
	public void CheckRotation()
	{
		if (rotation > maxRotation)
		{
			rotation = maxRotation;
		}
		else if (rotation < minRotation)
		{
			rotation = minRotation;
		}
	}

	/// <summary>
	/// Checks the scale boundaries.
	/// </summary>
	public void CheckScale()
	{
		if (scale > maxScale)
		{
			scale = maxScale;
		}
		else if (scale < minScale)
		{
			scale = minScale;
		}
	}

	/// <summary>
	/// Checks the part's data.
	/// </summary>
	private void CheckPartsData()
	{
		// Each axis is clamped and reapplied separately, so one out-of-range part can call
		// PartTranslation twice.
		if (partTranslation.x > maxWidth)
		{
			partTranslation = new Vector2(maxWidth, partTranslation.y);
			PartTranslation();
		}
		else if (partTranslation.x < minWidth)
		{
			partTranslation = new Vector2(minWidth, partTranslation.y);
			PartTranslation();
		}
		
		if (partTranslation.y > maxHeight)
		{
			partTranslation = new Vector2(partTranslation.x, maxHeight);
			PartTranslation();
		}
		else if (partTranslation.y < minHeight)
		{
			partTranslation = new Vector2(partTranslation.x, minHeight);
			PartTranslation();
		}
		
		if (rotation > maxRotation)
		{
			rotation = maxRotation;
			PartRotation();
		}
		else if (rotation < minRotation)
		{
			rotation = minRotation;
			PartRotation();
		}
		
		if (scale > maxScale)
		{
			scale = maxScale;
			PartScale();
		}
		else if (scale < minScale)
		{
			scale = minScale;
			PartScale();
		}
	}

	/// <summary>
	/// Formats the <c>Sprite</c>'s name.
	/// </summary>
	/// <returns>The formatted <c>Sprite</c> name.</returns>
	/// <param name='_atlas'>The <c>UISprite</c>'s atlas.</param>
	/// <param name='_partName'>The <c>UISprite</c>'s name.</param>
	public static string FormatName(Texture2D _atlas, string _partName)
	{
		// The blank atlas maps to one shared texture name whatever the part is.
		if (_atlas.name.Equals("Blank Atlas"))
		{
			return "blankTexture";
		}

		string strippedName = _partName;

		if (!_partName.Contains("Clothing"))
		{
			// The side suffix is stripped so left and right parts share one sprite name, except
			// for clothing, which keeps its full name.
			strippedName = _partName.TrimEnd(new char[] {'L', 'R'});
		}

		string atlasBase = _atlas.name.Replace("Atlas", string.Empty);
		string atlas = atlasBase.Replace(" ", string.Empty);
		
		// Builds the name as the atlas name without "Atlas" and spaces, then "_" and the part, for
		// example "Cat Atlas" with "EarL" gives "Cat_Ear".
		return atlas + "_" + strippedName;
	}
	
	/// <summary>
	/// Formats the <c>Sprite</c>'s name.
	/// </summary>
	/// <returns>The formatted <c>Sprite</c> name.</returns>
	/// <param name='_atlas'>The <c>UISprite</c>'s atlas.</param>
	/// <param name='_partName'>The <c>UISprite</c>'s name.</param>
	public static string FormatName(Texture2D _atlas, string _partName, int _altIndex)
	{
		// A negative index means the part has no alternate image and falls back to the plain name.
		if (_altIndex < 0)
		{
			return FormatName(_atlas, _partName);
		}
		
		if (_atlas.name.Equals("Blank Atlas"))
		{
			return "blankTexture";
		}
		
		string strippedName = _partName;
		
		if (!_partName.Contains("Clothing"))
		{
			strippedName = _partName.TrimEnd(new char[] {'L', 'R'});
		}
		
		string atlasBase = _atlas.name.Replace("Atlas", string.Empty);
		string atlas = atlasBase.Replace(" ", string.Empty);
		
		return atlas + "_" + strippedName + "_" + _altIndex;
	}

	/// <summary>
	/// Sets up the boundaries in the inspector.
	/// </summary>
	private void SetupClamps()
	{
		// maxX is reset twice and maxY is never reset, so a part matching none of the names below
		// keeps its previous maxY.
		minX = 0.0f;
		maxX = 0.0f;
		minY = 0.0f;
		maxX = 0.0f;

		string partName = transform.name;
		int mirrorValue = 1;
		
		// Left parts negate their x, scale and rotation limits; the swaps below then put each pair
		// back in min-to-max order.
		if (partName.EndsWith("L"))
		{
			mirrorValue = -1;
		}

		if (partName.Contains("Arm"))
		{
			minX = armWidthMin;
			maxX = armWidthMax;
			minY = armHeightMin;
			maxY = armHeightMax;
			minScale = armScaleMin;
			maxScale = armScaleMax;
			minRotation = armRotationMin;
			maxRotation = armRotationMax;
		}
		else if (partName.Contains("Foot"))
		{
			minX = footWidthMin;
			maxX = footWidthMax;
			minY = footHeightMin;
			maxY = footHeightMax;
			minScale = footScaleMin;
			maxScale = footScaleMax;
			minRotation = footRotationMin;
			maxRotation = footRotationMax;
		}
		else if (partName.Contains("Eye"))
		{
			minX = eyeWidthMin;
			maxX = eyeWidthMax;
			minY = eyeHeightMin;
			maxY = eyeHeightMax;
			minScale = eyeScaleMin;
			maxScale = eyeScaleMax;
			minRotation = eyeRotationMin;
			maxRotation = eyeRotationMax;
		}
		else if (partName.Contains("Ear"))
		{
			minX = earWidthMin;
			maxX = earWidthMax;
			minY = earHeightMin;
			maxY = earHeightMax;
			
			// Ear scale limits are set only when canScale is true; otherwise the inspector values
			// stay.
			if (canScale)
			{
				minScale = earScaleMin;
				maxScale = earScaleMax;
			}
			
			minRotation = earRotationMin;
			maxRotation = earRotationMax;
		}
		else if (partName.Contains("Whisker"))
		{
			minX = whiskersWidthMin;
			maxX = whiskersWidthMax;
			minY = whiskersHeightMin;
			maxY = whiskersHeightMax;
			minScale = whiskersScaleMin;
			maxScale = whiskersScaleMax;
			minRotation = whiskersRotationMin;
			maxRotation = whiskersRotationMax;
		}
		else if (partName.Contains("Nose"))
		{
			minX = noseWidthMin;
			maxX = noseWidthMax;
			minY = noseHeightMin;
			maxY = noseHeightMax;
			minScale = noseScaleMin;
			maxScale = noseScaleMax;
			minRotation = noseRotationMin;
			maxRotation = noseRotationMax;
		}
		else if (partName.Contains("Mouth"))
		{
			// Matching is by substring in this order, so a name containing several keywords takes
			// the first branch that matches.
			Debug.Log("CLAMP MOUTH");
			minX = mouthWidthMin;
			maxX = mouthWidthMax;
			minY = mouthHeightMin;
			maxY = mouthHeightMax;
			minScale = mouthScaleMin;
			maxScale = mouthScaleMax;
			minRotation = mouthRotationMin;
			maxRotation = mouthRotationMax;
		}
		else if (partName.Contains("Head"))
		{
			minX = headWidthMin;
			maxX = headWidthMax;
			minY = headHeightMin;
			maxY = headHeightMax;
			minScale = headScaleMin;
			maxScale = headScaleMax;
			minRotation = headRotationMin;
			maxRotation = headRotationMax;
		}
		else if (partName.Contains("Body"))
		{
			minX = bodyWidthMin;
			maxX = bodyWidthMax;
			minY = bodyHeightMin;
			maxY = bodyHeightMax;
			minScale = bodyScaleMin;
			maxScale = bodyScaleMax;
			minRotation = bodyRotationMin;
			maxRotation = bodyRotationMax;
		}
		else if (partName.Contains("Tail"))
		{
			minX = tailWidthMin;
			maxX = tailWidthMax;
			minY = tailHeightMin;
			maxY = tailHeightMax;
			minScale = tailScaleMin;
			maxScale = tailScaleMax;
			minRotation = tailRotationMin;
			maxRotation = tailRotationMax;
		}

		// Example: an arm L gets minX 0.5 and maxX 0.68, which become -0.5 and -0.68 and are then
		// swapped to -0.68..-0.5.
		minX *= mirrorValue;
		maxX *= mirrorValue;
		minScale *= mirrorValue;
		maxScale *= mirrorValue;
		minRotation *= mirrorValue;
		maxRotation *= mirrorValue;
		
		Swap(ref minX, ref maxX);
		Swap(ref minY, ref maxY);
		Swap(ref minScale, ref maxScale);
		Swap(ref minRotation, ref maxRotation);

		minWidth = minX;
		maxWidth = maxX;
		minHeight = minY;
		maxHeight = maxY;
	}

	/// <summary>
	/// Swap the specified items.
	/// </summary>
	/// <param name='_a'>A float.</param>
	/// <param name='_b'>A float.</param>
	private void Swap(ref float _a, ref float _b)
	{
		// The values are swapped only when out of order, so the first value is always the smaller
		// one afterwards.
		if(_a > _b)
		{
			float temp = _b;
			_b = _a;
			_a = temp;
		}
	}

	/// <summary>
	/// Clamps the position of the part.
	/// </summary>
	private void ClampPosition(Transform _sibling)
	{
		float newWidth = Mathf.Clamp(transform.localPosition.x, minX, maxX);

		transform.localPosition = new Vector3(newWidth, Mathf.Clamp(transform.localPosition.y, minY, maxY), 0.0f);
	}

	/// <summary>
	/// Clamps the scale of the part.
	/// </summary>
	private void ClampScale(Transform _sibling)
	{
		float newScale = Mathf.Clamp(transform.localScale.x, minScale, maxScale);
		
		transform.localScale = new Vector3(newScale, newScale, 1.0f);
	}

	/// <summary>
	/// Clamps the rotation of the part.
	/// </summary>
	private void ClampRotation(Transform _sibling)
	{
		// localRotation.z is a quaternion component, not an angle in degrees, so it is clamped on
		// a different scale from the rotation limits.
		float rot = Mathf.Clamp(transform.localRotation.z, minRotation, maxRotation);

		transform.localRotation = Quaternion.Euler(Vector3.forward * rot);
	}
	
	/// <summary>
	/// Sets the color of the part.
	/// </summary>
	private void SetColor()
	{
		// Inner and clothing parts keep their own color, matching the exclusion in UpdatePart.
		if (boneNames[0].Contains("Inner") || boneNames[0].Contains("Clothing"))
		{
			return;
		}

		if (boneNames[0].Contains("Arm"))
		{
			PartColor(CharCreationGUI.currentArmColor);
		}
		else if (boneNames[0].Contains("Body"))
		{
			PartColor(CharCreationGUI.currentBodyColor);
		}
		else if (boneNames[0].Contains("Foot"))
		{
			PartColor(CharCreationGUI.currentFootColor);
		}
		else if (boneNames[0].Contains("Ear"))
		{
			PartColor(CharCreationGUI.currentEarColor);
		}
		else if (boneNames[0].Contains("Eye"))
		{
			PartColor(CharCreationGUI.currentEyeColor);
		}
		else if (boneNames[0].Contains("Head"))
		{
			PartColor(CharCreationGUI.currentHeadColor);
		}
		else if (boneNames[0].Contains("Mouth"))
		{
			PartColor(CharCreationGUI.currentMouthColor);
		}
		else if (boneNames[0].Contains("Nose"))
		{
			PartColor(CharCreationGUI.currentNoseColor);
		}
		else if (boneNames[0].Contains("Tail"))
		{
			PartColor(CharCreationGUI.currentTailColor);
		}
		else if (boneNames[0].Contains("Whisker"))
		{
			PartColor(CharCreationGUI.currentWhiskerColor);
		}
	}
}
