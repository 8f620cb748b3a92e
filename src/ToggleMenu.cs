using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Opening the menu hides the add icon button and panel; closing restores them only when the HUD is
/// on.
/// </summary>
public class ToggleMenu : MonoBehaviour {
	public ToggleHUD toggleHud;					//Store ToggleHUD script
	public SideMenu sideMenu;					//Store side menu game object

	public Image menuImage;                     //Store menu button UI image
	public Image addIconImage;					//Store add icon button UI image
	public Sprite menuSprite;                   //Menu button sprite
	public Sprite backSprite;					//Back button sprite
	public Sprite addIconSprite;				//Add icon button sprite
	public GameObject addIcon;					//Add icon gameobject
	public GameObject iconsPanel;				//Select icon panel gameobject

	void OnEnable() {
		NativeShare.ShareScreenshot += UpdateIcon; 			  //subscribe to sharing event
		BackButton.CloseSideMenu += toggleMenu;               //Subscribe to back button close menu event
	}

	void OnDisable() {
		NativeShare.ShareScreenshot -= UpdateIcon; 			  //Unsubscribe from sharing event
		BackButton.CloseSideMenu -= toggleMenu;               //Unsubscribe from back button close menu event
	}

	void Start() {
        //Get saved map
		sideMenu.mapNameText.text = sideMenu.mapNames.Maps[PlayerPrefs.GetInt("selectedmap")].name;
	}

	public void toggleMenu() {
        //Hide menu if it is active
        if (sideMenu.gameObject.activeSelf) {            
            sideMenu.gameObject.SetActive(false);
			menuImage.overrideSprite = menuSprite;			//Change button to menu sprite
			addIconImage.overrideSprite = addIconSprite;	//Change button to add icon sprite

            //Display add icon button if the HUD is on
            if (toggleHud.HUDon) {
				addIcon.SetActive(true);
			}            
        } 
        
        //Show menu if it is hidden
        else {            
            sideMenu.gameObject.SetActive(true);
			menuImage.overrideSprite = backSprite;			//Change button to back sprite
			iconsPanel.SetActive(false);					//Hide icons panel
			addIcon.SetActive(false);						//Hide add icon button
        }
	}

	/// <summary>
	/// Restores the menu sprite after sharing ends.
	/// </summary>
	void UpdateIcon(bool sharing) {
        //Change to menu button sprite once done sharing
        if (!sharing) {
			menuImage.overrideSprite = menuSprite;
		}
	}
}
