/*
 * Builds each scene's objects in code as SceneManager reports the scene loaded. Install hooks
 * Build to sceneLoaded, and Build picks a builder by scene name. Each builder creates GameObjects,
 * adds components and fills their public fields. The Make helpers give UI pieces a RectTransform,
 * a size and a position under a parent. The wiring follows what the game's scripts look up: the
 * camera's MainCamera tag, DataManager and UIManager on one object, and plants under the pot's
 * PlantParent.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the part of Unity's scene files: when a scene loads, builds the objects it would hold,
/// wired as the inspector would wire them, with blank placeholder art.
/// </summary>
public static class Scenes
{
	public static void Install()
	{
		// Every scene load, the first included, goes through Build, so this must be called before
		// SceneManager.LoadScene(0).
		SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
	}

	public static void Build(string scene)
	{
		// Names without a case, such as Title, get no objects. PotSelection and NameSelection
		// share the bare Back object, and PlantSelection adds a preview plant to it.
		switch (scene)
		{
			case "Boot": BootScene(); break;
			case "PotSelection": case "NameSelection": SelectionScene(); break;
			case "PlantSelection": SelectionScene(); PlantSelectionScene(); break;
			case "Pot": PotScene(); break;
			case "Nursery": NurseryScene(); break;
			case "LostDataRecap": LostDataRecapScene(); break;
		}
	}

	/// <summary>The picks the selection scenes (not part of this project) would make; then Pot loads.</summary>
	public static void MakePicks(int pot, int plant, string potName)
	{
		// PotAnimator.setup, for a START process, shows model PotSelection - 1. So pot 1 shows
		// PotModel1, at index 0, and since PotScene makes three models, only 1 to 3 fit.
		DataPasser.instance.PotSelection = pot;
		DataPasser.instance.PlantSelection = plant;
		DataPasser.instance.PotName = potName;
		SceneManager.LoadScene("Pot");
	}

	static void BootScene()
	{
		// Boot is the only scene here that adds a DataPasser or a SeedPasser, so the picks and
		// seed counts that later scenes read depend on Boot having loaded first.
		new GameObject("DataPasser").AddComponent<DataPasser>().EnviromentNumber = -1;
		new GameObject("SeedPasser").AddComponent<SeedPasser>();
		GameObject android = new GameObject("AndroidSettings");
		GameObject closeApp = MakeCanvas(android.transform, "CloseAppCanvas");
		AndroidSettings settings = android.AddComponent<AndroidSettings>();
		settings.closeAppCanvas = closeApp;
		// The canvas is set inactive only after its button is added, so it starts hidden with Quit
		// already wired to AndroidSettings.CloseApp.
		MakeButton(closeApp.transform, "Quit", 0, 0, settings.CloseApp);
		closeApp.SetActive(false);
		new GameObject("DecideWhichSceneToGoTo").AddComponent<DecideWhichSceneToGoTo>().considerAppOfTheDay = true;
	}

	static void SelectionScene()
	{
		Back back = new GameObject("Back").AddComponent<Back>();
		// An empty array, not null, so Back has nothing listed to delete.
		back.objectsThatWantDeletion = new GameObject[0];
	}

	static void PlantSelectionScene()
	{
		GameObject preview = new GameObject("PlantPreview");
		preview.AddComponent<Animator>();
		// The preview renderer gets one blank material, while PlantLoop gets two colour options,
		// each with its own blank material.
		preview.AddComponent<SkinnedMeshRenderer>().sharedMaterials = new Material[] { Blank() };
		preview.AddComponent<PlantLoop>()._colorOptions = new ColorOption[] { Colour(), Colour() };
	}

	static void LostDataRecapScene()
	{
		GameObject canvas = MakeCanvas(null, "LostDataRecapCanvas");
		// BackToLoadLevel sits on the canvas itself, and its loadPotScene is the button's only
		// listener.
		MakeButton(canvas.transform, "BackToPot", 0, -580, canvas.AddComponent<BackToLoadLevel>().loadPotScene);
	}

	/// <summary>The flower's animator controller: the Flower clip moves on to Die when it ends.</summary>
	static readonly RuntimeAnimatorController flowerController = new RuntimeAnimatorController { exitTransitions = { { "Flower", "Die" } } };

	/// <summary>
	/// Builds one variety's prefab. The root carries the Plant and a sphere collider of radius 0.5.
	/// GrassManager scales that radius by localScale.x to keep tufts clear, and Selector's raycast
	/// hits it to pick the plant. Under the root, Model holds the animator and a renderer sharing
	/// the first colour option's material array. Model's child Flower holds the PlantFlower, with
	/// its own animator on the shared flower controller.
	/// </summary>
	public static Plant PlantPrefab(PlantType type)
	{
		GameObject root = EngineHost.Prefab(type.ToString());
		root.AddComponent<SphereCollider>().radius = 0.5f;
		Plant plant = root.AddComponent<Plant>();
		plant.variety = type;
		plant.scientificName = type.ToString();
		plant.THIRST_RATE = 1f;
		plant.averageRadius = 1.5f;
		plant.uiSprite = new Sprite();
		plant._colorOptions = new ColorOption[] { Colour() };
		plant._modelOptions = new ModelOption[] { new ModelOption() };
		GameObject model = EngineHost.Child(root, "Model");
		model.AddComponent<Animator>();
		model.AddComponent<SkinnedMeshRenderer>().sharedMaterials = plant._colorOptions[0]._materials;
		GameObject flower = EngineHost.Child(model, "Flower");
		PlantFlower plantFlower = flower.AddComponent<PlantFlower>();
		plantFlower.variety = type;
		plantFlower.flower = flower.AddComponent<Animator>();
		plantFlower.flower.runtimeAnimatorController = flowerController;
		// The flower starts inactive, which is why PlantManager.instantiate looks up PlantFlower
		// including inactive children and takes the plant's animator from Model.
		flower.SetActive(false);
		return plant;
	}

	static void PotScene()
	{
		// One material serves as both the render skybox and DayManager's skybox.
		Material skybox = Blank();
		RenderSettings.skybox = skybox;

		GameObject potMama = new GameObject("Pot");
		PotAnimator pot = potMama.AddComponent<PotAnimator>();
		// Three models, matching PotSelection 1 to 3. All start active until
		// PotAnimator.setPotType leaves just one on.
		pot.potModels = new GameObject[3];
		for (int i = 0; i < pot.potModels.Length; i++)
		{
			pot.potModels[i] = new GameObject("PotModel" + (i + 1));
			pot.potModels[i].transform.parent = potMama.transform;
		}
		GameObject plantParent = new GameObject("PlantParent");
		// PlantParent sits under the pot, so plants and grass made under it follow the pot's
		// transform.
		plantParent.transform.parent = potMama.transform;

		GameObject dataObject = new GameObject("DataManager");
		DataManager data = dataObject.AddComponent<DataManager>();
		// UIManager must share DataManager's object, because saveThenLoad calls
		// GetComponent<DataManager>() on itself.
		UIManager ui = dataObject.AddComponent<UIManager>();

		PlantManager plants = new GameObject("PlantManager").AddComponent<PlantManager>();
		plants.plantParent = plantParent;
		plants.ghostMaterial = Blank();
		// One prefab per entry of allPlantTypes. PlantManager.instantiate picks by variety and
		// returns null for a variety with no prefab.
		plants.plantPrefabs = Array.ConvertAll(EnumPlantValues.allPlantTypes, PlantPrefab);

		GrassManager grass = new GameObject("GrassManager").AddComponent<GrassManager>();
		grass.plantParent = plantParent;
		grass.grassPrefab = EngineHost.Prefab("Grass").AddComponent<Grass>();

		GameObject rig = new GameObject("CameraRig");
		rig.AddComponent<SingToPlant>().plantParent = plantParent;
		GameObject pivot = new GameObject("Pivot");
		pivot.transform.parent = rig.transform;
		GameObject cameraObject = new GameObject("Main Camera");
		// The tag lets Camera.main find this camera, which Selector, SingToPlant and
		// UIManager.goBack rely on.
		cameraObject.tag = "MainCamera";
		// The camera sits under Pivot, which sits under CameraRig. SingToPlant measures plant
		// distances from the CameraViewSetter's parent, which is Pivot.
		cameraObject.transform.parent = pivot.transform;
		cameraObject.transform.localPosition = new Vector3(0, 8, -12);
		cameraObject.AddComponent<Camera>();
		CameraViewSetter view = cameraObject.AddComponent<CameraViewSetter>();
		view.target = potMama;
		view.uiManager = ui;
		view.plantParent = plantParent;
		view.speedMod = 1000;
		view.friction = 0.5f;
		view.PERSP_START_ZOOM = 12;
		view.PERSP_MIN_ZOOM = 6;
		view.PERSP_MAX_ZOOM = 20;

		Selector selector = new GameObject("Selector").AddComponent<Selector>();
		selector.pot = potMama;
		selector.uiManager = ui;
		selector.cameraViewSetter = view;
		// Selector and CameraViewSetter each hold the other. The selector moves the view on a
		// plant tap and resets it on revert.
		view.selector = selector;

		GameObject menu = MakeCanvas(null, "Menu");
		GameObject playbackCanvas = MakeCanvas(null, "PlaybackCanvas");
		// The button is made with no listener because Playback is added to it afterwards; play is
		// added next. Program presses this same button through GetComponentInChildren<Button>.
		Playback playback = MakeButton(playbackCanvas.transform, "Play", 0, -500, null).gameObject.AddComponent<Playback>();
		playbackCanvas.GetComponentInChildren<Button>().onClick.AddListener(playback.play);

		data.menu = menu.GetComponent<Canvas>();
		data.playbackUI = playbackCanvas.GetComponent<Canvas>();
		data.potNameTextBox = MakeLabel(menu.transform, "PotName", 0, 560);
		data.selector = selector;
		data.plantParent = plantParent;
		data.potMama = potMama;
		data.pot = data.potAnimator = pot;
		data.prefabGrove = EngineHost.Prefab("Grove").transform;
		data.prefabCats = EngineHost.Prefab("CatHead").transform;
		data.prefabApartment = EngineHost.Prefab("Apartments").transform;

		// The panel is built inactive, so UIManager.state stays STILL and taps keep selecting
		// until the panel is activated.
		ReplenishUI replenish = SeedlingPanel(menu.transform, ui, plants, plantParent);
		ui.replenishUI = replenish;
		MakeButton(menu.transform, "Seedlings", -300, -580, replenish.activate);
		MakeButton(menu.transform, "Nursery", -150, -580, ui.goToNursery);
		SingToPlant sing = rig.GetComponent<SingToPlant>();
		MakeButton(menu.transform, "Sing", 0, -580, sing.startSinging);
		MakeButton(menu.transform, "StopSinging", 150, -580, sing.stopSinging);

		Text nameLabel = MakeLabel(menu.transform, "Rename", 0, 480);
		RenameKeyBoard rename = nameLabel.gameObject.AddComponent<RenameKeyBoard>();
		rename.selector = selector;
		rename.typingBox = MakeImage(menu.transform, "TypingBox", 0, 480, 400, 60);
		rename.cursor = MakeImage(rename.typingBox.transform, "Cursor", 0, 0, 4, 40);
		MakeButton(menu.transform, "RenameButton", 300, -580, rename.startTyping);
		MakeButton(menu.transform, "Water", -300, -480, selector.spritzSelection);
		MakeButton(menu.transform, "Repot", -150, -480, ui.beginRepotProcess);
		MakeButton(menu.transform, "Environment", 0, -480, ui.beginEnviromentProcess);
		MakeButton(menu.transform, "ResetView", 150, -480, () => view.resetView());

		DayManager day = new GameObject("DayManager").AddComponent<DayManager>();
		day.skybox = skybox;
		// Four settings at hours 6, 12, 18 and 22, in ascending order.
		day.timeSettings = new TimeSetting[]
		{
			Setting(6, new Color(1f, 0.6f, 0.4f)), Setting(12, Color.white), Setting(18, new Color(1f, 0.5f, 0.3f)), Setting(22, new Color(0.1f, 0.1f, 0.3f))
		};

		RandomEffectManager effects = new GameObject("RandomEffectManager").AddComponent<RandomEffectManager>();
		// Snow is seasonal, for winter; fireflies show only at night; butterflies carry Spring but
		// neither flag.
		effects.effects = new RandomEffectManager.RandomEffect[]
		{
			Effect(effects, "Snow", false, true, RandomEffectManager.Season.Winter),
			Effect(effects, "Fireflies", true, false, RandomEffectManager.Season.Summer),
			Effect(effects, "Butterflies", false, false, RandomEffectManager.Season.Spring)
		};

		RestartPotConfirmation restart = new GameObject("RestartPotConfirmation").AddComponent<RestartPotConfirmation>();
		restart.plantParent = plantParent;
		restart.background = MakeImage(menu.transform, "RestartBackground", 0, 0, 720, 1280);
		// The restart background and both restart buttons start hidden, wired only to
		// openConfirmation and beginRestartProcess.
		restart.background.enabled = false;
		restart.button = MakeButton(menu.transform, "Restart", 300, 580, restart.openConfirmation).gameObject;
		restart.button.SetActive(false);
		restart.rest = MakeButton(menu.transform, "ConfirmRestart", 0, 0, restart.beginRestartProcess).gameObject;
		restart.rest.SetActive(false);
	}

	/// <summary>
	/// Builds the seedling panel under the menu. ReplenishUI and Replenisher sit on one object and
	/// share the UIManager and PlantManager. Every variety gets a Choose button inside the culling
	/// mask, made at the same spot (0, 380) with sides of Choose.smallsize, and added to
	/// replenish.plants in allPlantTypes order.
	/// </summary>
	static ReplenishUI SeedlingPanel(Transform menu, UIManager ui, PlantManager plants, GameObject plantParent)
	{
		GameObject panel = new GameObject("ReplenishUI");
		panel.AddComponent<RectTransform>();
		panel.transform.SetParent(menu, false);
		ReplenishUI replenish = panel.AddComponent<ReplenishUI>();
		Replenisher replenisher = panel.AddComponent<Replenisher>();
		replenish.mainUI = replenisher.mainUI = ui;
		replenish.plantManager = replenisher.plantManager = plants;
		replenisher.plantParent = plantParent.transform;
		replenish.scrollSpeed = 200;
		replenish.cullingMask = MakeImage(panel.transform, "CullingMask", -285, 0, 150, 900);
		replenish.upArrow = MakeImage(panel.transform, "UpArrow", -285, 480, 60, 40);
		replenish.downArrow = MakeImage(panel.transform, "DownArrow", -285, -480, 60, 40);
		replenish.upArrow.gameObject.AddComponent<Button>().onClick.AddListener(replenish.buttonScrollUp);
		replenish.downArrow.gameObject.AddComponent<Button>().onClick.AddListener(replenish.buttonScrollDown);
		replenish.seedCountTextBox = MakeLabel(panel.transform, "SeedCount", 0, 400);
		replenish.noPlantNotice = MakeLabel(panel.transform, "NoPlantNotice", 0, 300);
		replenish.plantName = MakeLabel(panel.transform, "PlantName", 0, 350);
		replenish.back = MakeButton(panel.transform, "Back", 285, -580, replenish.goBack);
		replenish.plants = new System.Collections.Generic.List<RectTransform>();
		foreach (PlantType type in EnumPlantValues.allPlantTypes)
		{
			Button button = MakeButton(replenish.cullingMask.transform, type.ToString(), 0, 380, null);
			button.GetComponent<RectTransform>().sizeDelta = new Vector2(Choose.smallsize, Choose.smallsize);
			Choose choose = button.gameObject.AddComponent<Choose>();
			choose.replenishUI = replenish;
			choose.variety = type;
			choose.plantName = replenish.plantName;
			choose.givenName = type.ToString();
			button.onClick.AddListener(choose.select);
			replenish.plants.Add(button.GetComponent<RectTransform>());
		}
		// Inactive until it is activated; UIManager.goBack hides it again.
		panel.SetActive(false);
		return replenish;
	}

	/// <summary>
	/// Entries form a grid five across and 120 apart, starting from (-250, 500). For example, i = 7
	/// falls in column 2, row 1, at (-10, 380).
	/// </summary>
	static void NurseryScene()
	{
		GameObject canvas = MakeCanvas(null, "NurseryCanvas");
		Nursery nursery = canvas.AddComponent<Nursery>();
		nursery.entries = new RectTransform[EnumPlantValues.allPlantTypes.Length];
		Text description = MakeLabel(canvas.transform, "Description", 0, -200);
		Text scientificName = MakeLabel(canvas.transform, "ScientificName", 0, -150);
		Text cost = MakeLabel(canvas.transform, "Cost", 0, -250);
		for (int i = 0; i < nursery.entries.Length; i++)
		{
			PlantType type = EnumPlantValues.allPlantTypes[i];
			Image image = MakeImage(canvas.transform, type.ToString(), -250 + (i % 5) * 120, 500 - (i / 5) * 120, 100, 100);
			image.sprite = new Sprite();
			PlantEncyclopedia entry = image.gameObject.AddComponent<PlantEncyclopedia>();
			entry.planttype = type;
			entry.scientificName = type.ToString();
			entry.plantInfoSource = new TextAsset("About " + type);
			entry.descriptionBox = description;
			entry.scientificNameBox = scientificName;
			entry.costBox = cost;
			// The first variety costs nothing; every other costs 0.99.
			entry.costf = i == 0 ? 0f : 0.99f;
			entry.mobileCost = 0.99f;
			entry.mobileQuantity = 2;
			image.gameObject.AddComponent<Button>().onClick.AddListener(entry.loadInfo);
			nursery.entries[i] = image.rectTransform;
		}
		SeedlingPopup popup = MakeImage(canvas.transform, "SeedlingPopup", 0, 0, 500, 500).gameObject.AddComponent<SeedlingPopup>();
		// One single-plant display and no double ones, which fits Nursery.popupFreeSeedling
		// passing one plant type and an empty second array.
		popup.x1plants = new SeedlingPopup.PostPurchasePlantDisplay[] { new SeedlingPopup.PostPurchasePlantDisplay { plantImage = MakeImage(popup.transform, "PlantImage", 0, 50, 200, 200), plantName = MakeLabel(popup.transform, "PlantName", 0, -100) } };
		popup.x2plants = new SeedlingPopup.PostPurchasePlantDisplay[0];
		// Hidden until popupFreeSeedling activates it.
		popup.gameObject.SetActive(false);
		nursery.popup = popup;
		AppOfTheDayNurseryCount count = canvas.AddComponent<AppOfTheDayNurseryCount>();
		count.count = MakeLabel(canvas.transform, "PromotionCount", 0, 600);
		count.display = count.count.gameObject;
		MakeButton(canvas.transform, "BackToPot", -300, -580, canvas.AddComponent<BackToLoadLevel>().loadPotScene);
	}

	/// <summary>
	/// A null parent leaves the canvas at the root; worldPositionStays false keeps its local
	/// values.
	/// </summary>
	static GameObject MakeCanvas(Transform parent, string name)
	{
		GameObject canvas = new GameObject(name);
		canvas.AddComponent<Canvas>();
		canvas.transform.SetParent(parent, false);
		return canvas;
	}

	/// <summary>
	/// Position and size are set after parenting, so they are relative to the parent's rect.
	/// </summary>
	static RectTransform MakeRect(Transform parent, string name, float x, float y, float width, float height)
	{
		GameObject go = new GameObject(name);
		RectTransform rect = go.AddComponent<RectTransform>();
		rect.SetParent(parent, false);
		rect.anchoredPosition = new Vector2(x, y);
		rect.sizeDelta = new Vector2(width, height);
		return rect;
	}

	static Image MakeImage(Transform parent, string name, float x, float y, float width, float height)
	{
		return MakeRect(parent, name, x, y, width, height).gameObject.AddComponent<Image>();
	}

	static Text MakeLabel(Transform parent, string name, float x, float y)
	{
		return MakeRect(parent, name, x, y, 400, 40).gameObject.AddComponent<Text>();
	}

	/// <summary>
	/// Buttons are 120 by 80 images. A null onClick adds no listener, for callers that attach one
	/// after adding more components.
	/// </summary>
	static Button MakeButton(Transform parent, string name, float x, float y, UnityAction onClick)
	{
		Image image = MakeImage(parent, name, x, y, 120, 80);
		Button button = image.gameObject.AddComponent<Button>();
		if (onClick != null) button.onClick.AddListener(onClick);
		return button;
	}

	static Material Blank()
	{
		// A new material on each call, so no two objects share one unless handed the same
		// instance.
		return new Material(Shader.Find("Standard"));
	}

	static ColorOption Colour()
	{
		return new ColorOption { _materials = new Material[] { Blank() } };
	}

	static TimeSetting Setting(float hour, Color colour)
	{
		// The one colour is used for background, sun and reflected light alike.
		return new TimeSetting { timeOfDay = hour, background = colour, sun = colour, reflectedLight = colour };
	}

	static RandomEffectManager.RandomEffect Effect(RandomEffectManager manager, string name, bool onlyNight, bool seasonal, RandomEffectManager.Season season)
	{
		GameObject instance = new GameObject(name);
		// Each effect object becomes a child of the manager, and the RandomEffect holds it with
		// the flags as given.
		instance.transform.parent = manager.transform;
		return new RandomEffectManager.RandomEffect { instance = instance, onlyNight = onlyNight, seasonal = seasonal, season = season };
	}
}
