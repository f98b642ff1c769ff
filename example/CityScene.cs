/*
 * Builds the whole city scene through Build, which makes three parentless roots (the cameras,
 * "game", and later "ui" and "uiGlobal" through BuildUI and BuildGlobal) and hangs every other
 * object under them. Each component's fields are assigned while its root is still inactive. Only
 * after BuildUI and BuildGlobal return does the final loop switch the roots on. Root, Child,
 * Collide, Panel and Wire are small helpers that return what they made or got, so calls can be
 * chained. Fill supplies the child objects that Wire and SetParent then rely on.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the city level in code as the engine would load it: objects built inactive, their public
/// fields wired, then switched on. Art is missing: models are blank placeholders, and a
/// component's null Text, Image, Button, GameObject and Animator fields get blank children.
/// </summary>
public static class CityScene {
	/// <summary>
	/// Size of game.buildings and of the city office rows; plot i sits at x = -30 + 12i, so the six
	/// plots fall at -30, -18, -6, 6, 18 and 30.
	/// </summary>
	public const int Plots = 6;
	/// <summary>
	/// Laid out as two rows of four: slot i sits at x = 985 + (i % 4) * 10 and y = 5 - (i / 4) *
	/// 10, so slot 5 lands at (995, -5) and the grid spans x 985 to 1015.
	/// </summary>
	public const int TechSlots = 8;

	/// <summary>
	/// Commands.Start hands this method to Host as its level builder, so it runs when the level
	/// loads.
	/// </summary>
	public static void Build(string level){
		GameObject cameraGO = Root("mainCamera");
		cameraGO.transform.position = new Vector3(0f, 0f, -10f);
		Camera mainCamera = cameraGO.AddComponent<Camera>();
		GameObject techCameraGO = Root("techCamera");
		// Placed 1000 units along x, next to the tech slot grid (x 985 to 1015) and far from the
		// plots around x = 0, so each camera frames its own group.
		techCameraGO.transform.position = new Vector3(1000f, 0f, -10f);
		Camera techCamera = techCameraGO.AddComponent<Camera>();

		GameObject gameGO = Root("game");
		Game game = gameGO.AddComponent<Game>();
		game.mainCamera = mainCamera;
		game.techCamera = techCamera;
		game.techLight = Child(gameGO, "techLight");
		game.officeAdvise = Child(gameGO, "officeAdvise");
		game.trees1 = Child(gameGO, "trees1");
		game.trees2 = Child(gameGO, "trees2");
		game.trees3 = Child(gameGO, "trees3");
		game.forniture1 = Child(gameGO, "forniture1");
		game.forniture2 = Child(gameGO, "forniture2");
		game.forniture3 = Child(gameGO, "forniture3");
		game.forniture4 = Child(gameGO, "forniture4");
		game.forniture5 = Child(gameGO, "forniture5");

		// Filled in plot order, so game.buildings[i] is the plot whose numBase is i.
		game.buildings = new BuildingBase[Plots];
		// A single coin asset is shared as coinPrefab by all six plots; its Animator and CoinMove
		// are added once, before the loop.
		GameObject coin = Host.Asset("coin");
		coin.AddComponent<Animator>();
		coin.AddComponent<CoinMove>();
		for(int i = 0; i < Plots; i++){
			GameObject plot = Child(gameGO, "plot" + i);
			plot.transform.position = new Vector3(-30f + i * 12f, 0f, 0f);
			// Collide sets the tag and a box collider in one call, so every plot carries the
			// "building" tag and a 10×10×10 box.
			Collide(plot, "building", new Vector3(10f, 10f, 10f));
			plot.AddComponent<ParticleSystem>();
			BuildingBase bb = plot.AddComponent<BuildingBase>();
			bb.numBase = i;
			bb.coinPrefab = coin;
			bb.model = Child(plot, "model");
			Child(bb.model, "empty");
			game.buildings[i] = bb;
		}
		// Collide returns the object it was given, so the position can be chained; the city hall
		// sits above the plots at y = 20 and the office below at y = -20.
		Collide(Child(gameGO, "cityhall"), "cityhall", new Vector3(10f, 6f, 10f)).transform.position = new Vector3(0f, 20f, 0f);
		Collide(Child(gameGO, "cityOffice"), "cityOffice", new Vector3(10f, 6f, 10f)).transform.position = new Vector3(0f, -20f, 0f);

		// The tech controller lives on the game root itself, and its techBases array is filled
		// slot by slot below.
		game.techs = gameGO.AddComponent<TechController>();
		game.techs.techBases = new TechBase[TechSlots];
		for(int i = 0; i < TechSlots; i++){
			GameObject slot = Child(gameGO, "techSlot" + i);
			slot.transform.position = new Vector3(985f + (i % 4) * 10f, 5f - (i / 4) * 10f, 0f);
			Collide(slot, "techBase", new Vector3(8f, 8f, 2f));
			TechBase tb = slot.AddComponent<TechBase>();
			// Each slot's objectContainer is the transform of its own "container" child.
			tb.objectContainer = Child(slot, "container").transform;
			game.techs.techBases[i] = tb;
		}

		game.cars = gameGO.AddComponent<CarController>();
		// The first group holds two vehicle assets; every other group, and the parade list, holds
		// one.
		game.cars.cars0 = new GameObject[] { Host.Asset("car"), Host.Asset("van") };
		game.cars.cars1 = new GameObject[] { Host.Asset("taxi") };
		game.cars.cars2 = new GameObject[] { Host.Asset("bus") };
		game.cars.cars3 = new GameObject[] { Host.Asset("truck") };
		game.cars.cars4 = new GameObject[] { Host.Asset("limousine") };
		game.cars.desfiles = new GameObject[] { Host.Asset("parade") };

		game.airControl = gameGO.AddComponent<AirController>();
		game.airControl.copterPrefab = Host.Asset("copter");
		game.airControl.copterPrefab.AddComponent<Animator>();

		game.thiefs = gameGO.AddComponent<ThiefController>();
		GameObject thief = Host.Asset("thief");
		thief.AddComponent<Thief>();
		Collide(thief, "thief", new Vector3(4f, 4f, 4f));
		// The coin under the thief's model is switched off explicitly. The activation loop at the
		// end of Build only turns on parentless objects, so this child stays off.
		Child(Child(thief, "model"), "coin").SetActive(false);
		game.thiefs.thiefPrefab = thief;
		// The two definitions mirror each other across x = 0. Their last points, (-30, 0, 0) and
		// (30, 0, 0), are the positions of plot 0 and plot 5.
		game.thiefs.definitions = new ThiefDefinition[] {
			new ThiefDefinition(new Vector3(-45f, -12f, -3f), new Vector3(-30f, -12f, -3f), new Vector3(-30f, 0f, 0f)),
			new ThiefDefinition(new Vector3(45f, -12f, -3f), new Vector3(30f, -12f, -3f), new Vector3(30f, 0f, 0f))
		};

		game.tutorial = gameGO.AddComponent<TutorialManager>();
		game.tapRanking = gameGO.AddComponent<TapRanking>();
		game.specialOffers = gameGO.AddComponent<SpecialOffers>();
		// The pilot is tagged and given a collider, and Collide's return value is stored straight
		// into myPilot.
		game.specialOffers.myPilot = Collide(Child(gameGO, "pilot"), "pilot", new Vector3(6f, 4f, 4f));
		game.specialOffers.myPilot.transform.position = new Vector3(30f, 20f, 0f);

		GameObject lightGO = Child(gameGO, "light");
		lightGO.AddComponent<Light>();
		lightGO.AddComponent<LightControl>();

		// BuildUI fills game.tutorial.steps, so it must run after game.tutorial is assigned above
		// and before the activation loop.
		BuildUI(game);
		BuildGlobal();

		// Walks a copy of Host.objects, so objects created while roots are switched on cannot
		// change the sequence being walked.
		foreach(GameObject go in Host.objects.ToArray()){
			// Only parentless, inactive objects are switched on, which brings up the roots from
			// Root. Children that were turned off on their own, such as panels, stay off.
			if(go.transform.parent == null && !go.activeSelf){
				go.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Builds the "ui" root: the HUD, every panel hanging off UIGame, the dialogs and the tutorial
	/// steps. Each button is wired by storing a target component and a method name.
	/// </summary>
	static void BuildUI(Game game){
		GameObject uiGO = Root("ui");
		UIGame ui = uiGO.AddComponent<UIGame>();
		// Fill must come first: it creates the HUD's null Button and GameObject fields that the
		// Wire calls and techPanel use below.
		ui.hud = Fill(Child(uiGO, "hud").AddComponent<UIGameHUD>());
		Wire(ui.hud.techButton, ui.hud, "ButtonOpenTech").gameObject.SetActive(false);
		Wire(ui.hud.buttonPrestige, ui.hud, "ButtonOpenPrestige").gameObject.SetActive(false);
		Wire(ui.hud.techBuyButton, ui.hud, "ButtonBuyTech");
		// The facebook and world buttons name the same method, and only the world button is
		// hidden.
		Wire(ui.hud.facebookButton, ui.hud, "BuutonOpenWorld");
		Wire(ui.hud.worldButton, ui.hud, "BuutonOpenWorld").gameObject.SetActive(false);
		Wire(ui.hud.galaxyButton, ui.hud, "ButtonOpenGalaxy").gameObject.SetActive(false);
		Wire(ui.hud.rouleteButton, ui.hud, "ButtonOpenRoulette").gameObject.SetActive(false);
		ui.hud.techPanel.SetActive(false);
		// Moving the buy button under techPanel means hiding or showing the panel also hides or
		// shows that button.
		ui.hud.techBuyButton.transform.SetParent(ui.hud.techPanel.transform);

		// Panel makes a child, switches it off, adds the component and fills its fields, so every
		// panel starts closed.
		UICityHall cityhall = Panel<UICityHall>(uiGO, "uiCityhall");
		ui.uiCityhall = cityhall;
		Wire(cityhall.buyRubishButton, cityhall, "ButtonBuyRubish");
		Wire(cityhall.eventButton, cityhall, "ButtonBuyEvent");
		Wire(cityhall.thiefButton, cityhall, "ButtonBuyJailbot");
		// Fill skips array fields, so arrays such as this one are built and filled by hand.
		cityhall.carButtons = new Button[4];
		for(int i = 0; i < 4; i++){
			// The argument runs from 1 to 4, in step with the child names cars1 to cars4.
			cityhall.carButtons[i] = Wire(Child(cityhall.gameObject, "cars" + (i + 1)).AddComponent<Button>(), cityhall, "ButtonBuyCars", i + 1);
		}
		Wire(cityhall.treeButton1, cityhall, "ButtonBuyTrees", 1);
		Wire(cityhall.treeButton2, cityhall, "ButtonBuyTrees", 2);
		Wire(cityhall.treeButton3, cityhall, "ButtonBuyTrees", 3);
		Wire(cityhall.fornitureButton1, cityhall, "ButtonBuyForniture", 1);
		Wire(cityhall.fornitureButton2, cityhall, "ButtonBuyForniture", 2);
		Wire(cityhall.fornitureButton3, cityhall, "ButtonBuyForniture", 3);
		Wire(cityhall.fornitureButton4, cityhall, "ButtonBuyForniture", 4);
		Wire(cityhall.fornitureButton5, cityhall, "ButtonBuyForniture", 5);

		UIcityOffice office = Panel<UIcityOffice>(uiGO, "uiCityOffice");
		ui.uiCityOffice = office;
		// Row i gets a BuyBuildingButton, filled by Fill, and a Button that targets that row's own
		// component with argument i.
		office.buyBuildingBut = new Button[Plots];
		for(int i = 0; i < Plots; i++){
			GameObject row = Child(office.gameObject, "row" + i);
			BuyBuildingButton bbb = Fill(row.AddComponent<BuyBuildingButton>());
			office.buyBuildingBut[i] = Wire(row.AddComponent<Button>(), bbb, "ButtonBuy", i);
		}

		ui.uiPrizes = Panel<UIPrizes>(uiGO, "uiPrizes");
		ui.uiPrestige = Panel<UIPrestige>(uiGO, "uiPrestige");
		UISettings settings = Panel<UISettings>(uiGO, "uiSettings");
		ui.uiSettings = settings;
		// Both objects come from Fill; the text is moved under the Google+ object so that they
		// move and hide together.
		settings.ButtonGooglePlusText.transform.SetParent(settings.ButtonGooglePlus.transform);
		Wire(settings.ButtonGooglePlus.AddComponent<Button>(), settings, "ButtonGameServicesLogin");
		Wire(Child(settings.gameServicesButtons, "leaderboard").AddComponent<Button>(), settings, "ButtonOpenLeaderboard");
		Wire(Child(settings.gameServicesButtons, "achievements").AddComponent<Button>(), settings, "ButtonOpenAchievements");
		UIShop shop = Panel<UIShop>(uiGO, "uiShop");
		ui.uiShop = shop;
		// Five diamond entries and three gold entries. Each entry's Button targets its own buy
		// component, and the argument is the entry's index.
		shop.buyDiamondsButton = new BuyDiamondsButton[5];
		for(int i = 0; i < 5; i++){
			shop.buyDiamondsButton[i] = Fill(Child(shop.gameObject, "diamonds" + i).AddComponent<BuyDiamondsButton>());
			Wire(shop.buyDiamondsButton[i].gameObject.AddComponent<Button>(), shop.buyDiamondsButton[i], "ButtonBuy", i);
		}
		shop.buyGoldButton = new BuyGoldButton[3];
		for(int i = 0; i < 3; i++){
			shop.buyGoldButton[i] = Fill(Child(shop.gameObject, "gold" + i).AddComponent<BuyGoldButton>());
			Wire(shop.buyGoldButton[i].gameObject.AddComponent<Button>(), shop.buyGoldButton[i], "ButtonBuy", i);
		}
		UIHistory history = Panel<UIHistory>(uiGO, "uiHistory");
		ui.uiHistory = history;
		// The history row asset gets a "text" child with a Text component.
		history.boxPrefab = Host.Asset("cityRow");
		Child(history.boxPrefab, "text").AddComponent<Text>();
		ui.uiBuildingHint = Panel<UIBase>(uiGO, "uiBuildingHint");
		ui.uiCredits = Panel<UICredits>(uiGO, "uiCredits");
		ui.uiTechMenu = Panel<UITechMenu>(uiGO, "uiTechMenu");
		ui.uiTechHelp = Panel<UITechHelp>(uiGO, "uiTechHelp");
		ui.uiTechNew = Panel<UITechNew>(uiGO, "uiTechNew");
		ui.uiStatistics = Panel<UIStatistics>(uiGO, "uiStatistics");
		ui.uiVoteme = Panel<UIVoteme>(uiGO, "uiVoteme");
		UIWorld world = Panel<UIWorld>(uiGO, "uiWorld");
		ui.uiWorld = world;
		Wire(world.askStarsButton, world, "ButtonRequestStars");
		world.boxPrefab = Host.Asset("friendRow");
		// Fill runs on the row asset's WorldCityBox first, creating getStar and giveStar so they
		// can be wired.
		WorldCityBox box = Fill(world.boxPrefab.AddComponent<WorldCityBox>());
		Wire(box.getStar, box, "ButtonGetStar");
		Wire(box.giveStar, box, "ButtonGiveStar");
		// Ten tower slots are made, each hidden, each with a frame/avatar child holding an Image.
		world.cityPositions = new GameObject[10];
		for(int i = 0; i < world.cityPositions.Length; i++){
			world.cityPositions[i] = Child(world.gameObject, "tower" + i);
			world.cityPositions[i].SetActive(false);
			Child(Child(world.cityPositions[i], "frame"), "avatar").AddComponent<Image>();
		}
		UIGalaxy galaxy = Panel<UIGalaxy>(uiGO, "uiGalaxy");
		ui.uiGalaxy = galaxy;
		// Three world slots are made, all hidden.
		galaxy.worlds = new GameObject[3];
		for(int i = 0; i < galaxy.worlds.Length; i++){
			galaxy.worlds[i] = Child(galaxy.gameObject, "world" + i);
			galaxy.worlds[i].SetActive(false);
		}
		UIRoulette roulette = Panel<UIRoulette>(uiGO, "uiRoulette");
		ui.uiRoulette = roulette;
		Wire(roulette.botonTirar, roulette, "ButtonTirar");
		// Eight slices, each a child holding a Text.
		roulette.premios = new Text[8];
		for(int i = 0; i < 8; i++){
			roulette.premios[i] = Child(roulette.gameObject, "slice" + i).AddComponent<Text>();
		}
		ui.uiChangeDiamonds = Panel<UIChangeDiamonds>(uiGO, "uiChangeDiamonds");
		ui.uiSpecialOffer = Panel<UISpecialOffer>(uiGO, "uiSpecialOffer");

		// These three are built with Child and Fill rather than Panel, so only the ones switched
		// off here start hidden. The social ranks object stays on, and so does the fairy parent,
		// though its fairyObject is hidden.
		ui.copter = Fill(Child(uiGO, "copterDialog").AddComponent<UIDialogCopter>());
		ui.copter.gameObject.SetActive(false);
		ui.socialRanks = Fill(Child(uiGO, "socialRanks").AddComponent<UISocialRanks>());
		ui.uiFairy = Fill(Child(uiGO, "fairy").AddComponent<UIFairy>());
		ui.uiFairy.fairyObject.AddComponent<Animator>();
		Wire(ui.uiFairy.fairyObject.AddComponent<Button>(), ui.uiFairy, "ButtonFairy");
		ui.uiFairy.fairyObject.SetActive(false);

		// Seven steps, each with a Text and a "close" child. Each close button calls the
		// tutorial's ButtonCloseStep with no argument, and each step starts hidden.
		game.tutorial.steps = new GameObject[7];
		for(int i = 0; i < 7; i++){
			game.tutorial.steps[i] = Child(uiGO, "tutorialStep" + i);
			game.tutorial.steps[i].AddComponent<Text>();
			Wire(Child(game.tutorial.steps[i], "close").AddComponent<Button>(), game.tutorial, "ButtonCloseStep");
			game.tutorial.steps[i].SetActive(false);
		}
	}

	/// <summary>
	/// A second root, "uiGlobal", holds the loading object and the global panels, apart from the
	/// "ui" root.
	/// </summary>
	static void BuildGlobal(){
		GameObject globalGO = Root("uiGlobal");
		UIglobal global = globalGO.AddComponent<UIglobal>();
		global.loadingObj = Child(globalGO, "loading");
		global.loadingObj.SetActive(false);
		global.uiGarbage = Panel<UIGarbage>(globalGO, "uiGarbage");
		global.uiCloudSave = Fill(Child(globalGO, "uiCloudSave").AddComponent<UICloudSave>());
		global.uiCloudSave.gameObject.SetActive(false);
	}

	/// <summary>
	/// The object is made inactive and has no parent, so the loop at the end of Build is what
	/// switches it on.
	/// </summary>
	static GameObject Root(string name){
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	/// <summary>
	/// Passing false to SetParent keeps the child's local position at zero relative to its parent.
	/// The child is active itself but stays inactive in the scene while its root is off.
	/// </summary>
	public static GameObject Child(GameObject parent, string name){
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>
	/// Returns the same object, so the call can be wrapped around Child or followed by a position.
	/// </summary>
	static GameObject Collide(GameObject go, string tag, Vector3 size){
		go.tag = tag;
		go.AddComponent<BoxCollider>().size = size;
		return go;
	}

	/// <summary>
	/// The object is switched off before the component is added and filled, so a panel stays closed
	/// when its root comes on.
	/// </summary>
	static T Panel<T>(GameObject parent, string name) where T : UIBase, new(){
		GameObject go = Child(parent, name);
		go.SetActive(false);
		return Fill(go.AddComponent<T>());
	}

	/// <summary>
	/// Returns the button, so callers can chain .gameObject.SetActive(false).
	/// </summary>
	static Button Wire(Button button, Component target, string method){
		button.target = target;
		button.method = method;
		return button;
	}

	/// <summary>
	/// Calls the three-argument overload, then also stores the integer passed with the call.
	/// </summary>
	static Button Wire(Button button, Component target, string method, int argument){
		Wire(button, target, method).argument = argument;
		return button;
	}

	/// <summary>
	/// Gives each null public Text, Image, Button, Animator, RectTransform, Transform, GameObject and
	/// Sprite field a blank object of its own, named after the field.
	/// </summary>
	public static T Fill<T>(T component) where T : Component{
		// Only public instance fields are visited, which includes public fields inherited from
		// base classes.
		foreach(FieldInfo f in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)){
			// Fields already set are kept, so assignments made before Fill, or a second Fill, are
			// not overwritten.
			if(f.GetValue(component) != null){
				continue;
			}
			Type t = f.FieldType;
			if(t == typeof(Text) || t == typeof(Image) || t == typeof(Button) || t == typeof(Animator) || t == typeof(RectTransform)){
				GameObject go = Child(component.gameObject, f.Name);
				// Calls the generic AddComponent through reflection with the field's type; a Text
				// field named price gets a child "price" that holds a Text.
				f.SetValue(component, typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(t).Invoke(go, null));
			}else if(t == typeof(Transform)){
				f.SetValue(component, Child(component.gameObject, f.Name).transform);
			}else if(t == typeof(GameObject)){
				f.SetValue(component, Child(component.gameObject, f.Name));
			}else if(t == typeof(Sprite)){
				// A Sprite gets no GameObject of its own, only its name. Field types not listed
				// here, such as arrays, ints or other components, are left null.
				Sprite s = new Sprite();
				s.name = f.Name;
				f.SetValue(component, s);
			}
		}
		return component;
	}
}
