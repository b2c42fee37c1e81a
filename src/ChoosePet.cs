using UnityEngine;

/// <summary>
/// A button that will load a pet into the game
/// </summary>
public class ChoosePet : MonoBehaviour {
	
	/// <summary>
	/// the name of the pet being loaded
	/// </summary>
	public string buttonName;
	public UILabel label;
	public UILabel petLabel;
	
	/// <summary>
	/// The actual pet object
	/// </summary>
	public Pet pet;
	
	/// <summary>
	/// Reference to the PetWriterReader scirpt
	/// </summary>
	public PetWriterReader writerReader;
	
	/// <summary>
	/// Disables the choosing of a pet if there isn't one
	/// </summary>
	public bool startPet;
	
	/// <summary>
	/// Image of the pet
	/// </summary>
	public UITexture petImage;
    /// <summary>
    /// Charctercreation gui for the popups
    /// </summary>
    public CharCreationGUI charCreation;
    /// <summary>
    /// The index of the pet for the character creation
    /// </summary>
    public int petIndex;
    /// <summary>
    /// The scrollview reference
    /// </summary>
    public UIDragScrollView dragScrollView;
    
    /// <summary>
    /// Set the reference to the main pet and scroll view
    /// </summary>
    void Start()
    {
        // Assumes a GameObject tagged "Pet" with a Pet component exists when this button starts.
        pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
        
        // The scroll view is expected on the button's grandparent.
        dragScrollView.scrollView = transform.parent.parent.GetComponent<UIScrollView>();
    }
    /// <summary>
    /// Load the pets on a click
    /// </summary>
    void OnClick()
    {
        if (pet == null)
        {
            pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
            
        }
        
        if (writerReader == null)
        {
            writerReader = GameObject.Find("PetWriterReader").GetComponent<PetWriterReader>();
        }
        
        if (pet != null && writerReader != null)
        {
            // Parts are reset first so nothing from the previous pet is left on the new one.
            pet.ResetPetParts();
            LoadPet();
        }
    }
    /// <summary>
    /// Loads a pet into the game
    /// </summary>
    public void LoadPet()
    {

        
        if (pet == null)
        {
            
            pet = GameObject.FindGameObjectWithTag("Pet").GetComponent<Pet>();
            if (pet == null)
            {
                return;
            }
        }
        
        Debug.Log("Load Pet");
        
        pet.petName = buttonName;
        
        Debug.Log("After pet name check");
        
        if (writerReader == null)
        {
            writerReader = GameObject.Find("PetWriterReader").GetComponent<PetWriterReader>();
        }
        
        bool petLoaded = false;
        // A saved pet at this index takes priority; the premade pet of the same name is only a
        // fallback.
        if (PetWriterReader.CheckName(pet.petName, petIndex))
        {
            Debug.Log("loading pet");
            pet.petIndex = petIndex;
            writerReader.ReadAndCreatePetXML(pet, "/localPet/", petIndex);
            petLoaded = true;
        }
        
        if (!petLoaded && PetWriterReader.CheckName("Premade" + pet.petName))
        {
            Debug.Log("loading premade pets");
            
            pet.petIndex = -1;
            // Index -1 marks a premade pet instead of a saved slot.
            writerReader.ReadAndCreatePetXML(pet, "/localPet/", -1);
            petLoaded = true;
        }
        
        // The label is only changed when one of the two sources loaded, so an unknown name leaves
        // the old text.
        if (petLoaded)
        {
            petLabel.text = buttonName;
        }
        
	}
}
