using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class PotTests : Game
{
	static Plant[] Plants(DataManager d) { return d.plantParent.GetComponentsInChildren<Plant>(); }
	static float Mod(float w) { return (1 - Mathf.Cos((w - 1) / 20)) / 1.8f; }
	static float Fade(Plant p) { return p.GetComponentInChildren<SkinnedMeshRenderer>().materials[0].GetFloat("_PctDead"); }
	static Vector2 At(Vector3 w, float dx = 0, float dy = 0) { Vector3 s = Camera.main.WorldToScreenPoint(w); return new Vector2(s.x + dx, s.y + dy); }
	static Touch T(Vector2 p, TouchPhase ph, float dx = 0) { return new Touch { position = p, phase = ph, deltaPosition = new Vector2(dx, 0) }; }
	static void Feed(int n, params Touch[] t) { for (int i = 0; i < n; i++) { EngineHost.SetTouches(t); EngineHost.Frame(); } }
	// a spot on the placement plane (y 1) at radius r, right of the pot's centre, clear of every plant
	static Vector3 Free(DataManager d, float r)
	{
		for (int a = -80; ; a += 5)
		{
			Vector3 v = new Vector3(r * Mathf.Cos(a * Mathf.Deg2Rad), 1, r * Mathf.Sin(a * Mathf.Deg2Rad));
			if (Plants(d).All(p => new Vector2(p.transform.position.x - v.x, p.transform.position.z - v.z).magnitude > 1.3f)) return v;
		}
	}
	DataManager Pot() { Random.InitState(7); return NewPot(); }

	[Fact] // Water spritzes the selected plant and saves, not the pot; water falls at THIRST_RATE an hour, scaled by the growth curve of water
	public void PlantIsWateredAndDrinks()
	{
		DataManager d = Pot();
		Plant p = Plants(d).OrderBy(x => x.transform.position.z).First();
		p.water = 25;
		Feed(1, T(At(p.transform.position), TouchPhase.Ended));
		string save = System.IO.Path.Combine(folder, "planterInfo.dat");
		System.IO.File.SetLastWriteTime(save, System.DateTime.Now.AddHours(-1));
		Click(d, "Water"); Frames(3);
		Assert.Equal(50, p.water, 3);
		Assert.True(System.IO.File.GetLastWriteTime(save) > System.DateTime.Now.AddMinutes(-1));
		Feed(1, T(At(Free(d, 1.5f) - Vector3.up), TouchPhase.Ended));
		Assert.Same(d.potMama, d.selector.currentSelection);
		float[] before = Plants(d).Select(x => x.water).ToArray();
		Click(d, "Water");
		Assert.Equal(before, Plants(d).Select(x => x.water));
		EngineHost.Frame(3600f);
		Assert.Equal(50 - p.THIRST_RATE * Mod(50), p.water, 3);
		Assert.False(p.isDead);
	}

	[Fact] // fading below 40, death at 0 and at 98, spritz +25 capped at 95, past 115 gives 100, the dead take no water
	public void WaterThresholds()
	{
		Plant[] p = Plants(Pot());
		p[0].water = 20; p[1].water = 60; p[2].water = 0; p[3].water = 98; p[4].water = 97.9f;
		Frames(300);
		Assert.True(Fade(p[0]) > Fade(p[1]) + 0.3f);
		Assert.Equal(new[] { false, false, true, true, false }, p.Take(5).Select(x => x.isDead));
		p[1].spritz(); Assert.Equal(85, p[1].water, 1);
		p[1].spritz(); Assert.Equal(95, p[1].water, 1);
		p[4].water = 91; p[4].spritz(); Assert.Equal(100, p[4].water);
		p[2].spritz(); Assert.Equal(0, p[2].water);
		Frames(1);
		Assert.True(p[4].isDead);
	}

	[Fact] // singing near the pivot speeds growth 1.5x, stopping restores the plant's own pace; the end of Grow matures into Die
	public void SingingAndMaturity()
	{
		DataManager d = Pot();
		Plant p = Plants(d)[0], far = Plants(d)[1];
		p.water = far.water = 50;
		far.transform.position = new Vector3(8, 0, 0);
		Frames(1);
		float own = p.animator.speed, farOwn = far.animator.speed;
		Click(d, "Sing"); Frames(1);
		Assert.Equal(1.5f, p.animator.speed / (Plant.ANIMATOR_SPEED * Mod(p.water)), 3);
		Assert.Equal(1, far.animator.speed / farOwn, 4);
		Click(d, "StopSinging"); Frames(1);
		Assert.Equal(1, p.animator.speed / own, 4);
		p.animator.Play("Grow", 0, 0.99999f); Frames(1);
		Assert.True(p.animator.GetCurrentAnimatorStateInfo(0).IsName("Die") && p.hasMatured);
	}

	[Fact] // a flower on a grown plant plays to its end, moves on to Die and holds there, and after a reload within 6 days wilts
	public void FlowerHoldsThenWilts()
	{
		DataManager d = Pot();
		Plant p = Plants(d)[0];
		p.hasMatured = true; p.plantFlower.growthPct = 0.9999f; p.water = 50;
		p.setup(false);
		Frames(1);
		Animator f = p.plantFlower.flower;
		Assert.True(p.plantFlower.gameObject.activeSelf && f.speed > 0 && f.GetCurrentAnimatorStateInfo(0).IsName("Flower"));
		EngineHost.Frame(60f); Frames(3); // the Flower clip ends and the controller moves on to Die
		Assert.True(p.plantFlower.matureFlower && f.GetCurrentAnimatorStateInfo(0).IsName("Die"));
		Assert.Equal(0, f.speed);
		d.Save(); Frames(3);
		p = Plants(Resume()).Single(x => x.plantFlower.gameObject.activeSelf);
		Frames(1);
		Assert.True(p.plantFlower.timeToWilt);
		Assert.Equal(1, p.plantFlower.flower.speed);
	}

	ReplenishUI Open(DataManager d, int count)
	{
		SeedPasser.instance.seedCount[PlantType.SEMPERVIVUM] = count;
		Click(d, "Seedlings");
		return d.GetComponent<UIManager>().replenishUI;
	}

	[Fact] // only the kind in stock is listed; choosing it counts 2; releases on free spots plant; the last closes the panel; UnGhost gives each renderer its own materials back
	public void PlantingSeedlings()
	{
		DataManager d = Pot();
		ReplenishUI ui = Open(d, 2);
		Assert.Equal(new[] { "SEMPERVIVUM" }, ui.plants.Where(r => r.gameObject.activeSelf).Select(r => r.name));
		ui.plants.First(r => r.gameObject.activeSelf).GetComponent<Button>().onClick.Invoke();
		Assert.Equal("You have 2 seedlings", ui.seedCountTextBox.text);
		int n = Plants(d).Length;
		Feed(1, T(At(Free(d, 2), 50, -50), TouchPhase.Ended));
		Assert.Equal(n + 1, Plants(d).Length);
		Assert.Equal("You have 1 seedling", ui.seedCountTextBox.text);
		Feed(1, T(At(Free(d, 2), 50, -50), TouchPhase.Ended));
		Frames(100);
		Assert.Equal(PlantType.SEMPERVIVUM, Plants(d)[n + 1].variety);
		Assert.Equal(n + 2, Object.FindObjectsOfType<Plant>().Length); // no ghost left behind
		Assert.All(Plants(d), p => Assert.True(p.isPlanted() && !p.isGhosted() && p.transform.position.y == 0));
		Assert.Equal(0, SeedPasser.instance.seedCount[PlantType.SEMPERVIVUM]);
		Assert.False(ui.gameObject.activeSelf);
		Plant g = Find<PlantManager>().instantiate(PlantType.SEMPERVIVUM);
		g.plantFlower.gameObject.SetActive(true);
		SkinnedMeshRenderer leaves = g.animator.GetComponent<SkinnedMeshRenderer>(), petals = g.plantFlower.gameObject.AddComponent<SkinnedMeshRenderer>();
		petals.sharedMaterials = new[] { new Material(Shader.Find("Standard")), new Material(Shader.Find("Standard")) };
		Material[] leafMats = leaves.materials, petalMats = petals.materials;
		g.Ghost(Find<PlantManager>().ghostMaterial);
		g.UnGhost();
		Assert.Equal(leafMats, leaves.materials);
		Assert.Equal(petalMats, petals.materials);
	}

	[Fact] // the ghost follows the finger, tinted ok on a free spot; a release on a plant or past the rim plants nothing and tints it blocked
	public void BlockedSpots()
	{
		DataManager d = Pot();
		ReplenishUI ui = Open(d, 2);
		ui.plants.First(r => r.gameObject.activeSelf).GetComponent<Choose>().select();
		int n = Plants(d).Length;
		System.Func<Plant> ghost = () => Object.FindObjectsOfType<Plant>().Single(x => x.isGhosted());
		System.Func<float> tint = () => ghost().GetComponentInChildren<SkinnedMeshRenderer>().materials[0].color.g;
		Vector3 v = Free(d, 2);
		Feed(1, T(At(v, 50, -50), TouchPhase.Moved));
		Assert.Equal(0, (ghost().transform.position - v).magnitude, 3);
		Assert.Equal(1, tint());
		Feed(1, T(At(Plants(d).OrderBy(x => -x.transform.position.x).First().transform.position + Vector3.up, 50, -50), TouchPhase.Ended));
		Assert.Equal(0, tint());
		Feed(1, T(At(Free(d, 2.96f), 50, -50), TouchPhase.Ended));
		Assert.Equal(0, tint());
		Assert.Equal(n, Plants(d).Length);
		Assert.False(d.selector.selected); // taps select nothing while the panel is open
		Assert.Equal(2, SeedPasser.instance.seedCount[PlantType.SEMPERVIVUM]);
	}

	[Fact] // every kind in stock gets a button stacked below the last; the scroll buttons move the list only while it overflows that way
	public void SeedlingListScrolls()
	{
		DataManager d = Pot();
		foreach (PlantType t in EnumPlantValues.allPlantTypes) SeedPasser.instance.seedCount[t] = 1;
		ReplenishUI ui = Open(d, 1);
		Frames(1);
		float top = ui.plants[0].anchoredPosition.y;
		Assert.Equal(top - 95, ui.plants[1].anchoredPosition.y);
		Assert.True(ui.downArrow.enabled && !ui.upArrow.enabled);
		ui.upArrow.GetComponent<Button>().onClick.Invoke();
		Assert.Equal(top, ui.plants[0].anchoredPosition.y);
		ui.downArrow.GetComponent<Button>().onClick.Invoke(); Frames(1);
		Assert.Equal(top + 10, ui.plants[0].anchoredPosition.y);
		Assert.True(ui.upArrow.enabled);
	}

	[Fact] // a swipe far from the centre turns the rig
	public void SwipeTurnsRig()
	{
		Pot();
		Transform rig = Camera.main.transform.parent;
		Feed(1, T(new Vector2(200, 1000), TouchPhase.Began));
		for (int x = 230; x < 500; x += 30) Feed(1, T(new Vector2(x, 1000), TouchPhase.Moved));
		Assert.InRange(rig.eulerAngles.y, 10, 180);
		Feed(1, T(At(Vector3.zero), TouchPhase.Ended)); // the release ends a swipe, not a tap
		Assert.False(Find<Selector>().selected);
	}

	[Fact] // a drag near the centre pans, clamped to 5 units, and comes home on release; a pinch zooms within 6..20; reset returns to 12
	public void PanPinchAndReset()
	{
		DataManager d = Pot();
		Transform rig = Camera.main.transform.parent, cam = Camera.main.transform;
		Vector2 c = At(new Vector3(0, 1, 0));
		Feed(1, T(c, TouchPhase.Began));
		Feed(300, T(c + new Vector2(0, 300), TouchPhase.Moved));
		Assert.InRange(rig.position.magnitude, 4.9f, 5.01f);
		Feed(1, T(c, TouchPhase.Ended)); Frames(400);
		Assert.InRange(rig.position.magnitude, 0, 0.05f);
		Feed(200, T(new Vector2(300, 640), TouchPhase.Moved, 50), T(new Vector2(420, 640), TouchPhase.Moved, -50));
		Assert.Equal(-20, cam.localPosition.z, 1);
		Feed(200, T(new Vector2(300, 640), TouchPhase.Moved, -50), T(new Vector2(420, 640), TouchPhase.Moved, 50));
		Assert.Equal(-6, cam.localPosition.z, 1);
		Click(d, "ResetView"); Frames(100);
		Assert.Equal(-12, cam.localPosition.z, 1);
	}

	[Fact] // a tap on a plant selects it and moves the view to it; typing a name renames it
	public void TapAndRename()
	{
		DataManager d = Pot();
		Plant p = Plants(d).OrderBy(x => x.transform.position.z).First();
		Feed(1, T(At(p.transform.position), TouchPhase.Ended));
		Frames(200);
		Assert.Same(p.gameObject, d.selector.currentSelection);
		Assert.InRange((Camera.main.transform.parent.position - p.transform.position).magnitude, 0, 0.1f);
		Click(d, "RenameButton");
		Find<RenameKeyBoard>().keyboard.text = "Spike";
		Find<RenameKeyBoard>().keyboard.done = true;
		Frames(1);
		Assert.Equal("Spike", p.personalName);
	}

	void Rename(DataManager d, string name)
	{
		Click(d, "RenameButton");
		RenameKeyBoard k = Find<RenameKeyBoard>();
		k.keyboard.text = name; k.keyboard.done = true;
		Frames(1);
	}

	[Fact] // names of 1..20 characters are kept, empty or 21 keep the old; the pot's name goes to sNames[0]; a tap off the pot deselects
	public void RenameRules()
	{
		DataManager d = Pot();
		Plant p = Plants(d).OrderBy(x => x.transform.position.z).First();
		Feed(1, T(At(p.transform.position), TouchPhase.Ended));
		Rename(d, "Spike");
		Rename(d, "");
		Assert.Equal("Spike", p.personalName);
		Rename(d, new string('a', 21));
		Assert.Equal("Spike", p.personalName);
		Assert.Equal("Spike", Find<RenameKeyBoard>().GetComponent<Text>().text);
		Rename(d, new string('b', 20));
		Assert.Equal(new string('b', 20), p.personalName);
		Feed(1, T(At(Free(d, 1.5f) - Vector3.up), TouchPhase.Ended));
		Rename(d, "Pot");
		Assert.Equal("Pot", d.selector.sNames[0]);
		Feed(1, T(new Vector2(360, 1000), TouchPhase.Ended));
		Assert.False(d.selector.selected);
	}
}
