// The online and sharing parts of the "MainMenu" scene: the pet photo and its share popup, the
// social links and the rate prompt.
using UnityEngine;
using static Build;

public static partial class Scenes
{
	static void Services(Pet pet)
	{
		GameObject photo = Go("PhotoCamera");
		// Unity draws cameras in order of depth, so at -100 this one is drawn before any camera
		// with a higher depth.
		Camera cam = photo.Add<Camera>(c => { c.depth = -100; c.backgroundColor = new Color(0.5f, 0.8f, 1f, 1f); });
		PetShare share = photo.Add<PetShare>(p =>
		{
			p.cam = cam;
			// The photo frame starts inactive; the three clouds are found as children named Cloud1
			// to Cloud3.
			p.frame = Go("PhotoFrame", photo).Inactive();
			p.uiTexture = photo.Child<UITexture>("SharedPhoto");
			p.photoLabel = Label(photo, "PhotoLabel");
			p.invisibleButton = Button(photo, "InvisibleButton");
			p.clouds = new[] { photo.Child<SpriteRenderer>("Cloud1"), photo.Child<SpriteRenderer>("Cloud2"), photo.Child<SpriteRenderer>("Cloud3") };
		});
		// The share button calls SharePet on the PetShare above, and the UISprite its ShareSprite
		// uses is added to the button itself.
		Button(photo, "ShareButton", share, "SharePet").gameObject.Add<ShareSprite>(s => s.sprite = s.gameObject.Add<UISprite>());

		GameObject popup = Go("SharePopup");
		popup.Add<SharePopup>(s =>
		{
			s.invisibleButton = Go("PopupInvisibleButton", popup);
			// All four tweens are added disabled with the same 0.5 second length, so none runs
			// when the scene loads. Together they move the popup down 1000, turn it to -30
			// degrees, fade it from 1 to 0 and halve its size.
			s.tweenPos = popup.Add<TweenPosition>(t => { t.from = Vector3.zero; t.to = new Vector3(0, -1000, 0); t.duration = 0.5f; t.enabled = false; });
			s.tweenRot = popup.Add<TweenRotation>(t => { t.to = new Vector3(0, 0, -30); t.duration = 0.5f; t.enabled = false; });
			s.tweenAlpha = popup.Add<TweenAlpha>(t => { t.from = 1; t.to = 0; t.duration = 0.5f; t.enabled = false; });
			s.tweenScale = popup.Add<TweenScale>(t => { t.to = Vector3.one * 0.5f; t.duration = 0.5f; t.enabled = false; });
			s.cam = Go("UICamera").Add<UICamera>();
		});
		// The close button targets the SharePopup added just above, which is looked up again with
		// GetComponent.
		Button(popup, "ClosePopupButton", popup.GetComponent<SharePopup>(), "ClosePopup");

		SocialMedia social = Go("SocialMedia").Add<SocialMedia>();
		Button(social.gameObject, "FollowGameButton", social, "FollowSkyPets");
		GameObject site = Go("WebsiteButton", social.gameObject);
		site.Box(100, 100, true);
		site.Add<SocialMediaButton>(b => b.buttonURL = "http://www.game-studio.example/skypets");

		GameObject rate = Go("RateMenu");
		GameObject container = Go("RateContainer", rate);
		RateMenu menu = rate.Add<RateMenu>(r =>
		{
			r.label = Label(container, "RateLabel");
			r.menuContainer = container;
			r.ratingMessages = new[] { "Enjoying your pets? Rate us!", "Give us some stars!" };
		});
		GameObject rateButton = Go("RateButton", container);
		rateButton.Box(150, 80, true);
		Inspector(rateButton.Add<RateButton>(), "androidKey", "com.example.pets");
		Button(container, "NeverButton", menu, "NeverAgain");
		// The rate container is hidden only after its label, rate button and never button are
		// built under it.
		container.SetActive(false);
	}
}
