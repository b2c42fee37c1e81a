// Small helpers for the scene builders, and the pieces several scenes share: the pet (its bones,
// gauge, sounds and camera) and the prefabs the game instantiates.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Build
{
	/// <summary>
	/// Position is set after parenting, so x and y are local to the parent; with no parent the
	/// object is a root and they are world coordinates. z is always 0.
	/// </summary>
	public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>
	/// parent must not be null; for a root object pass a null Transform, which picks the overload
	/// above.
	/// </summary>
	public static GameObject Go(string name, GameObject parent, float x = 0, float y = 0) { return Go(name, parent.transform, x, y); }

	public static T Add<T>(this GameObject go, Action<T> setup = null) where T : Component
	{
		T c = go.AddComponent<T>();
		if (setup != null) setup(c);
		return c;
	}

	public static T Child<T>(this GameObject parent, string name, Action<T> setup = null) where T : Component
	{
		return Go(name, parent).Add(setup);
	}

	public static GameObject Inactive(this GameObject go) { go.SetActive(false); return go; }

	/// <summary>A private [SerializeField] value, as the inspector sets it.</summary>
	public static void Inspector(object component, string field, object value)
	{
		// GetType() gives the runtime type, and private fields declared on a base class are not
		// found this way. A misspelt or missing field makes GetField return null, and SetValue
		// then throws.
		component.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(component, value);
	}

	public static UILabel Label(GameObject parent, string name, string text = "")
	{
		return parent.Child<UILabel>(name, l => l.text = text);
	}

	/// <summary>A tappable NGUI button: a collider, a UIButton and, when given, its onClick target.</summary>
	public static UIButton Button(GameObject parent, string name, MonoBehaviour target = null, string method = null)
	{
		GameObject go = Go(name, parent);
		go.Add<BoxCollider>(c => c.isTrigger = true);
		UIButton button = go.Add<UIButton>();
		if (target != null) button.onClick.Add(new EventDelegate(target, method));
		return button;
	}

	public static BoxCollider Box(this GameObject go, float w, float h, bool trigger)
	{
		return go.Add<BoxCollider>(c => { c.size = new Vector3(w, h, 1); c.isTrigger = trigger; });
	}

	/// <summary>
	/// Reuses an existing Animation, so repeated calls add to one component. Each clip is empty and
	/// all share the given length; nothing plays until code asks.
	/// </summary>
	public static Animation Clips(this GameObject go, float length, params string[] names)
	{
		Animation a = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		a.playAutomatically = false;
		foreach (string n in names) a.AddClip(new AnimationClip { length = length, name = n }, n);
		return a;
	}

	/// <summary>
	/// playOnAwake is off, so every source stays silent until code plays it.
	/// </summary>
	public static AudioSource Source(this GameObject go, AudioClip clip = null, bool loop = false)
	{
		return go.Add<AudioSource>(s => { s.clip = clip; s.loop = loop; s.playOnAwake = false; });
	}

	public static AudioClip Sound(string name) { return Resources.Load<AudioClip>("Sounds/" + name); }
	public static Texture2D Texture(string name) { return Resources.Load<Texture2D>("Textures/" + name); }
	public static Sprite Art(string name) { return Resources.Load<Sprite>("Textures/" + name); }
	/// <summary>
	/// Linear from 0 at time 0 to 1 at seconds: Curve(0.5f) gives 0.5 at 0.25 s.
	/// </summary>
	public static AnimationCurve Curve(float seconds) { return AnimationCurve.Linear(0, 0, seconds, 1); }

	/// <summary>The pet's bones under Base, as CharCreationGUI finds them and PetWriterReader names them.</summary>
	static readonly string[][] bones =
	{
		new[] { "Body Holder", "ArmL", "ArmR", "InnerArmL", "InnerArmR", "Body", "InnerBody", "FootL", "FootR", "InnerFootL", "InnerFootR",
			"ClothingBody", "ClothingArmLeft", "ClothingArmRight", "ClothingNeck" },
		new[] { "Body Holder/TailHolder", "Tail" },
		new[] { "Head Holder", "Head", "EarL", "EarR", "InnerEarL", "InnerEarR", "Mouth", "ClothingHead" },
		new[] { "Head Holder/Face", "Nose", "WhiskersL", "WhiskersR", "ClothingFace" },
		new[] { "Head Holder/Face/Eyes", "EyeL", "EyeR", "ClothingEyes" },
	};

	/// <summary>A pet (or CreditsPet) with everything Pet and its callers use.</summary>
	public static T MakePet<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Pet
	{
		GameObject root = Go(name, parent, x, y);
		BoxCollider body = root.Box(1.5f, 2f, false);
		// Exact type test: subclasses such as CreditsPet get neither the Pet tag nor the
		// Rigidbody.
		if (typeof(T) == typeof(Pet))
		{
			root.tag = "Pet";
			root.Add<Rigidbody>(r => r.useGravity = false);
		}
		AudioSource noise = root.Source(), flap = root.Source(Sound("Flap"), true), dive = root.Source(Sound("Dive")),
			splat = root.Source(Sound("Splat")), balloon = root.Source(Sound("Balloon"));
		T pet = root.Add<T>();
		pet.petAnimator = root.Add<Animator>();
		pet.fullCollider = body;
		pet.petNoise = noise; pet.flapAudioSource = flap; pet.diveAudioSource = dive; pet.splatAudioSource = splat; pet.balloonAudioSource = balloon;
		pet.petNoiseProfile = "Pup";
		pet.animationBase = Go("AnimationBase", root);
		GameObject baseBone = Go("Base", root);
		// The holders must exist before the bone loop, which finds each group's parent by its path
		// under Base. A path that Find misses returns null, and Go would then make the bone a root
		// object.
		Go("Body Holder", baseBone);
		Go("TailHolder", baseBone.transform.Find("Body Holder"), 0, -0.5f);
		Go("Head Holder", baseBone, 0, 1.2f);
		Go("Face", baseBone.transform.Find("Head Holder"), 0, -0.2f);
		Go("Eyes", baseBone.transform.Find("Head Holder/Face"));
		// spriteBones follows the table's order, 29 renderers in all; the blink eyes are not among
		// them.
		foreach (string[] group in bones)
			for (int i = 1; i < group.Length; i++)
				pet.spriteBones.Add(Go(group[i], baseBone.transform.Find(group[0])).Add<SpriteRenderer>());
		Transform eyes = baseBone.transform.Find("Head Holder/Face/Eyes");
		pet.eyeL = eyes.Find("EyeL").GetComponent<SpriteRenderer>();
		pet.eyeR = eyes.Find("EyeR").GetComponent<SpriteRenderer>();
		pet.blinkEyeL = Go("BlinkEyeL", eyes).Add<SpriteRenderer>(s => s.enabled = false);
		pet.blinkEyeR = Go("BlinkEyeR", eyes).Add<SpriteRenderer>(s => s.enabled = false);
		pet.balloonSprite = root.Child<SpriteRenderer>("Balloon");
		pet.staminaGauge = MakeGauge(root);
		// Needs RegisterPrefabs to have run first, as does BalloonParticles below.
		pet.followCameraPrefab = Engine.Prefab("FollowCamera").GetComponent<CameraFollow>();
		pet.balloonParticles = Engine.Prefab("BalloonParticles");
		// speed starts equal to resetSpeed, and fallSpeed equal to originalFallSpeed.
		pet.resetSpeed = 15f; pet.speed = 15f; pet.fallSpeed = 10f; pet.originalFallSpeed = 10f; pet.velocityCap = 0.6f;
		pet.maxFlapPower = 2f; pet.regenFlapSpeed = 1f; pet.rotateAmount = 15f; pet.rotSpeed = 0.2f;
		pet.tiltSpeed = 10f; pet.maxTiltSpeed = 5f; pet.minTiltSpeed = 1f; pet.slowTilt = 1f;
		pet.multiplier = 1; pet.slowVelocitySpeed = 2f; pet.decelerateSpeed = 1f; pet.boostFallSpeed = 10f; pet.boostSlowSpeed = 5f;
		return pet;
	}

	static Gauge MakeGauge(GameObject pet)
	{
		GameObject go = Go("Gauge", pet);
		Gauge g = go.Add<Gauge>(x => x.followDistance = 1.5f);
		g.rightSide = go.Child<SpriteRenderer>("RightSide"); g.leftSide = go.Child<SpriteRenderer>("LeftSide");
		g.back = go.Child<SpriteRenderer>("Back"); g.blocker = go.Child<SpriteRenderer>("Blocker");
		g.shiny = go.Child<SpriteRenderer>("Shiny"); g.finished = go.Child<SpriteRenderer>("Finished");
		g.finishedLeft = go.Child<SpriteRenderer>("FinishedLeft"); g.finishedRight = go.Child<SpriteRenderer>("FinishedRight");
		return g;
	}

	/// <summary>The prefabs the game instantiates or loads by path.</summary>
	public static void RegisterPrefabs()
	{
		Engine.RegisterPrefab("FollowCamera", () =>
		{
			GameObject go = Go("FollowCamera");
			// The MainCamera tag is what Camera.main looks for.
			go.tag = "MainCamera";
			Camera cam = go.Add<Camera>(c => c.fieldOfView = 80);
			return go.Add<CameraFollow>(f =>
			{
				f.cam = cam;
				f.followDistance = 3f; f.zoomAmount = 20f; f.panSpeed = 1f; f.magnitude = 0.3f;
				f.zoomCurve = Curve(0.5f); f.panCurve = Curve(0.5f);
				f.blankTexture = Texture("Blank");
				f.camReset = Check(go, "CamReset", 0); f.leftCheck = Check(go, "LeftCheck", -8); f.rightCheck = Check(go, "RightCheck", 8);
				Go("Background", go).Add<MeshRenderer>().gameObject.Add<ScrollingBackground>(b => { b.parentTransform = go.transform; b.speed = 0.5f; });
				GameObject trail = Go("FingerTrail", go);
				trail.Add<FingerTrail>(t => { t.trail = trail.Add<TrailRenderer>(r => r.enabled = false); t.mainCamera = cam; });
			}).gameObject;
		});
		Engine.RegisterPrefab("BalloonParticles", () =>
			Go("BalloonParticles").Add<ParticleSystem>(p => { p.loop = false; p.duration = 1f; p.startLifetime = 2f; }).gameObject);
		Engine.RegisterPrefab("PetPartTemplate", () => Go("PetPart").Add<PetPart>().gameObject);
	}

	static CameraReset Check(GameObject camera, string name, float x)
	{
		GameObject go = Go(name, camera, x, 0);
		go.Add<BoxCollider>(c => { c.size = new Vector3(1, 6, 60); c.isTrigger = true; });
		// A trigger only reports contacts when one side has a Rigidbody; kinematic keeps physics
		// from moving it.
		go.Add<Rigidbody>(r => r.isKinematic = true);
		return go.Add<CameraReset>(c => c.secondCheck = true);
	}
}
