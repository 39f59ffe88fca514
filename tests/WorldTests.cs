using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Game
{
	static void Near(Color e, Color a) { Assert.True(Mathf.Abs(e.r - a.r) + Mathf.Abs(e.g - a.g) + Mathf.Abs(e.b - a.b) < 1e-3f, e + " != " + a); }
	static Color Top(DayManager d, float hour) { d.setTimeOfDay(hour); Frames(1); return Shader.GetGlobalColor("_GlobalTopBlend"); }
	static void Load(string scene) { SceneManager.LoadScene(scene); Frames(2); }
	static void Esc() { EngineHost.SetKeys(KeyCode.Escape); Frames(1); EngineHost.SetKeys(); Frames(1); }
	static void Shown(int index)
	{
		RandomEffectManager m = Find<RandomEffectManager>();
		for (int i = 0; i < m.effects.Length; i++) Assert.Equal(i == index, m.effects[i].instance.activeSelf);
	}

	// the Pot's DayManager follows the clock; a set hour blends sun, reflected light and sky between the settings
	[Fact]
	public void DayColoursFollowTheClock()
	{
		NewPot();
		DayManager day = Find<DayManager>();
		double off = Math.Abs(day.timeOfDay - DateTime.Now.TimeOfDay.TotalHours);
		Assert.True(off < 0.01 || off > 23.99);
		Near(new Color(1f, 0.8f, 0.7f), Top(day, 9));
		Frames(1);
		Assert.False(day.useSystemClock);
		Near(new Color(1f, 0.8f, 0.7f), Shader.GetGlobalColor("_GlobalBotBlend"));
		Near(new Color(1f, 0.8f, 0.7f), day.skybox.GetColor("_Tint"));
	}

	// blends wrap across midnight before and after it; SeamlessLoop turns the rig and wraps the hour
	[Fact]
	public void DayWrapsAtMidnightAndSeamlessLoop()
	{
		NewPot();
		DayManager day = Find<DayManager>();
		Near(new Color(0.2125f, 0.1625f, 0.3125f), Top(day, 23));
		Near(new Color(0.55f, 0.35f, 0.35f), Top(day, 2));
		SeamlessLoop loop = new GameObject("Loop").AddComponent<SeamlessLoop>();
		loop.dayMan = day;
		loop.cam = Find<CameraViewSetter>();
		Transform rig = loop.cam.transform.parent.parent;
		Quaternion before = rig.rotation;
		day.setTimeOfDay(23.95f);
		Frames(1);
		Assert.InRange(day.timeOfDay, 0.01f, 0.02f);
		Assert.InRange(Quaternion.Angle(before, rig.rotation), 0.99f, 1.01f);
	}

	// one effect (or none) per Pot load as stored; no roll before nextRandomEvent; a shown effect is cleared on the next roll
	[Fact]
	public void RandomEffectPerLoad()
	{
		NewPot();
		int current = PlayerPrefs.GetInt("currentEvent", -9);
		Assert.InRange(current, -1, 2);
		Shown(current);
		Assert.InRange((Convert.ToDateTime(PlayerPrefs.GetString("nextRandomEvent")) - DateTime.Now).TotalMinutes, 19, 20.01);
		PlayerPrefs.SetInt("currentEvent", 0);
		Load("Pot");
		Shown(0);
		PlayerPrefs.SetString("nextRandomEvent", DateTime.Now.AddMinutes(-1).ToString());
		Load("Pot");
		Shown(-1);
		Assert.Equal(-1, PlayerPrefs.GetInt("currentEvent"));
	}

	// an effect out of season, or night-only by day, is never rolled; an in-season one is, a third of the time
	[Fact]
	public void RandomEffectOnlyWhenPossible()
	{
		int season = DateTime.Now.Month % 12 / 3, hour = DateTime.Now.Hour;
		RandomEffectManager.RandomEffect[] effects = new RandomEffectManager.RandomEffect[4];
		for (int i = 0; i < 4; i++) effects[i] = new RandomEffectManager.RandomEffect { instance = new GameObject("E" + i), seasonal = i != 1, onlyNight = i % 2 == 1 };
		effects[0].season = (RandomEffectManager.Season)((season + 1) % 4);
		effects[2].season = (RandomEffectManager.Season)season;
		effects[3].season = (RandomEffectManager.Season)((season + 2) % 4);
		System.Collections.Generic.HashSet<int> rolled = new System.Collections.Generic.HashSet<int>();
		for (int seed = 0; seed < 30; seed++)
		{
			PlayerPrefs.DeleteAll();
			UnityEngine.Random.InitState(seed);
			new GameObject("M").AddComponent<RandomEffectManager>().effects = effects;
			Frames(1);
			rolled.Add(PlayerPrefs.GetInt("currentEvent"));
		}
		Assert.Contains(2, rolled);
		Assert.Contains(-1, rolled);
		Assert.DoesNotContain(0, rolled);
		Assert.DoesNotContain(3, rolled);
		if (hour >= 5 && hour <= 19) Assert.DoesNotContain(1, rolled);
	}

	static Nursery Nursery() { Load("Nursery"); return Find<Nursery>(); }
	static int Count(PlantType t) { return SeedPasser.instance.seedCount[t]; }

	// the weekly plant is granted once a week: popup, count, sc.dat and l.dat; not again after a restart
	[Fact]
	public void WeeklyPlantOncePerWeek()
	{
		Boot();
		PlantType week = WeeklyPlant.plantOfTheWeek;
		Nursery n = Nursery();
		Assert.True(n.dirty && n.popup.gameObject.activeSelf);
		Assert.Equal(week.ToString(), n.popup.x1plants[0].plantName.text);
		Assert.Equal(1, Count(week));
		Assert.True(File.Exists(folder + "/sc.dat") && File.Exists(folder + "/l.dat"));
		Restart();
		Boot();
		n = Nursery();
		Assert.False(n.dirty || n.popup.gameObject.activeSelf);
		Assert.Equal(1, Count(week));
	}

	// the week starts at Friday midnight: a claim just after it blocks, one just before it does not
	[Fact]
	public void WeeklyPlantWeekStartsFriday()
	{
		DateTime start = DateTime.Today;
		while (start.DayOfWeek != DayOfWeek.Friday) start = start.AddDays(-1);
		Boot();
		DataPasser.instance.lastFreeSeedling = start.AddMinutes(1);
		Assert.False(Nursery().dirty);
		DataPasser.instance.lastFreeSeedling = start.AddMinutes(-1);
		Assert.True(Nursery().dirty);
		Assert.Equal(1, Count(WeeklyPlant.plantOfTheWeek));
		Assert.InRange((DateTime.Now - DataPasser.instance.lastFreeSeedling).TotalSeconds, 0, 5);
	}

	// the encyclopedia shows text and price or the weekly offer; the promotion count stays hidden; the popup skips "Random" entries
	[Fact]
	public void EncyclopediaAndPopup()
	{
		Boot();
		Nursery n = Nursery();
		PlantEncyclopedia free = n.entries[0].GetComponent<PlantEncyclopedia>(), paid = n.entries[1].GetComponent<PlantEncyclopedia>();
		paid.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("About " + paid.planttype, paid.descriptionBox.text);
		Assert.Equal(paid.scientificName, paid.scientificNameBox.text);
		Assert.Equal(string.Format("Buy 2 for {0:C2}", 0.99f), paid.costBox.text);
		free.GetComponent<Button>().onClick.Invoke();
		Assert.Equal("Free once per week!", free.costBox.text);
		Assert.False(Find<AppOfTheDayNurseryCount>().display.activeSelf);
		RectTransform random = UnityEngine.Object.Instantiate(n.entries[1]);
		random.GetComponent<PlantEncyclopedia>().scientificName = "Random";
		random.GetComponent<Image>().sprite = new Sprite();
		n.entries[0] = random;
		n.popupFreeSeedling(paid.planttype);
		Assert.Equal(paid.scientificName, n.popup.x1plants[0].plantName.text);
		Assert.Same(paid.GetComponent<Image>().sprite, n.popup.x1plants[0].plantImage.sprite);
	}

	// with no save Boot goes to Title (the promotion has expired), with a save to Pot; a passer read before its own Awake is kept across scenes
	[Fact]
	public void BootChoosesScene()
	{
		NewPot();
		Assert.Equal(5, PlayerPrefs.GetInt("AOTD"));
		Restart();
		Boot();
		Assert.Equal("Pot", Scene);
		Restart();
		EngineHost.Build(() => { new GameObject("DataPasser").AddComponent<DataPasser>(); Assert.NotNull(DataPasser.instance); });
		Load("Title");
		Assert.True(DataPasser.instance);
	}

	// the back key in Pot toggles the quit prompt or closes the seedling panel, leaves Nursery for Pot, steps back from a selection scene, elsewhere toggles the prompt
	[Fact]
	public void BackKeyInEachScene()
	{
		NewPot();
		GameObject prompt = Find<AndroidSettings>().closeAppCanvas;
		Esc();
		Assert.True(prompt.activeSelf);
		Esc();
		Assert.False(prompt.activeSelf);
		UIManager ui = Find<UIManager>();
		ui.replenishUI.activate();
		Esc();
		Assert.False(ui.replenishUI.gameObject.activeSelf || prompt.activeSelf);
		Load("Nursery");
		Esc();
		Assert.Equal("Pot", Scene);
		Load("PlantSelection");
		Esc();
		Assert.Equal("PotSelection", Scene);
		Load("LostDataRecap");
		Esc();
		Assert.True(prompt.activeSelf);
		Find<BackToLoadLevel>().loadPotScene();
		Frames(1);
		Assert.Equal("Pot", Scene);
		prompt.GetComponentInChildren<Button>().onClick.Invoke();
		Assert.True(EngineHost.quitRequested);
	}

	// keys and the last free seedling come back after a restart; an unreadable l.dat is dropped and keys follow the environment saves
	[Fact]
	public void LocksComeBackAfterRestart()
	{
		DateTime t = DateTime.Now.AddDays(-3);
		DataManager.SaveLocks(true, false, true, t);
		Restart();
		Boot();
		DataPasser dp = DataPasser.instance;
		Assert.True(dp.hasCatKey && dp.hasGroveKey && !dp.hasAptKey);
		Assert.Equal(t, dp.lastFreeSeedling);
		File.WriteAllText(folder + "/l.dat", "junk");
		File.WriteAllText(folder + "/planterInfo3.dat", "");
		Restart();
		Boot();
		dp = DataPasser.instance;
		Assert.True(dp.hasAptKey && !dp.hasCatKey && !dp.hasGroveKey);
		Assert.False(File.Exists(folder + "/l.dat"));
	}
}
