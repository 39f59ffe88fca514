using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class SaveTests : Game
{
	string F(string n) { return Path.Combine(folder, n); }
	static Plant[] Plants(DataManager d) { return d.plantParent.GetComponentsInChildren<Plant>(); }
	static string[] Look(DataManager d) { return Plants(d).Select(p => p.variety + "|" + p.personalName + "|" + p.water.ToString("F2") + "|" + p.transform.position.x.ToString("F3") + "," + p.transform.position.z.ToString("F3")).ToArray(); }
	static void Go(string scene) { SceneManager.LoadScene(scene); Frames(2); }
	static bool Has(string name) { return UnityEngine.Object.FindObjectsOfType<Transform>().Any(t => t.name == name); }
	static void Save(DataManager d) { d.Save(); Frames(3); }
	static void RunTo(float t) { while (Time.timeSinceLevelLoad < t) EngineHost.Frame(0.5f); }

	[Fact] // a new pot of the chosen kind stands planted with 20 tufts, the picks, and is saved; a save that fails does not stop the next
	public void NewPotIsLaidOutAndSaved()
	{
		DataManager d = NewPot(2, 3, "Cacti");
		Assert.NotEmpty(Plants(d));
		Assert.All(Plants(d), p => { Assert.Equal(EnumPlantValues.allPlantTypes[2], p.variety); Assert.True(p.isPlanted()); Assert.Equal(0f, p.transform.localPosition.y); });
		Assert.Equal(20, d.plantParent.GetComponentsInChildren<Grass>().Length);
		Assert.Equal(1, d.potAnimator.potType);
		Assert.True(d.potAnimator.potModels[1].activeSelf);
		Assert.Equal("Cacti", d.potNameTextBox.text);
		Assert.All(new[] { "planterInfo.dat", "sc.dat", "settings.dat" }, f => Assert.True(File.Exists(F(f))));
		Selector selector = d.selector;
		d.selector = null;
		Save(d); // fails before the file is written
		d.selector = selector;
		File.Delete(F("planterInfo.dat"));
		Directory.CreateDirectory(F("planterInfo.dat"));
		Save(d); // the file can't be created
		Directory.Delete(F("planterInfo.dat"));
		Save(d);
		Assert.True(File.Exists(F("planterInfo.dat")));
	}

	[Fact] // starters that find no free spot are left out of the pot and of the save
	public void CrowdedLayoutDropsUnplacedStarters()
	{
		UnityEngine.Random.InitState(3);
		Boot(); Scenes.MakePicks(1, 4, "Full"); EngineHost.Frame();
		Find<PlantManager>().starterPlantCount = 30;
		Frames(4);
		int n = Plants(Find<DataManager>()).Length;
		Assert.InRange(n, 2, 29);
		Assert.Equal(n, Plants(Resume()).Length);
	}

	[Fact] // the same pot comes back paused; play catches up an hour of drinking; a focus loss saves
	public void ResumeBringsPotBackAndCatchesUp()
	{
		DataManager d = NewPot(3, 5, "Back");
		Plant[] p = Plants(d);
		for (int i = 0; i < p.Length; i++) { p[i].water = 20 + i; p[i].personalName = "P" + i; }
		Save(d);
		string[] before = Look(d);
		d = Resume();
		Assert.Equal(before, Look(d));
		Assert.Equal(20, d.plantParent.GetComponentsInChildren<Grass>().Length);
		Assert.True(Time.timeScale < .01f && d.playbackUI.enabled && !d.menu.gameObject.activeSelf);
		Find<Playback>().setLastPlayedTime(DateTime.Now.AddHours(-1));
		Play(d);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(!d.playbackUI.enabled && d.menu.gameObject.activeSelf);
		p = Plants(d);
		for (int i = 0; i < p.Length; i++) Assert.InRange(p[i].water, 19f + i, 19.9f + i);
		File.SetLastWriteTime(F("planterInfo.dat"), DateTime.Now.AddHours(-1));
		EngineHost.Focus(false); Frames(3);
		Assert.True(File.GetLastWriteTime(F("planterInfo.dat")) > DateTime.Now.AddMinutes(-1));
		Assert.Empty(EngineHost.errors);
	}

	[Fact] // growth, maturity, pot, name, seeds and sound come back; no save while paused; autosave at 15 s then every 30 s; reload after 30 min away
	public void ResumeRestoresStateAndSaveTiming()
	{
		UnityEngine.Random.InitState(1);
		DataManager d = NewPot(2, 4, "Mine");
		Plant[] p = Plants(d);
		p[0].animator.Play("Grow", 0, 0.5f); p[1].hasMatured = true;
		PlantType t = EnumPlantValues.allPlantTypes[6];
		SeedPasser.instance.seedCount[t] = 2;
		AudioListener.volume = 0;
		Save(d);
		d = Resume();
		p = Plants(d);
		Assert.Equal(0.5f, p[0].animator.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
		Assert.True(p[1].hasMatured && p[1].animator.GetCurrentAnimatorStateInfo(0).IsName("Die"));
		Assert.Equal(1, d.potAnimator.potType);
		Assert.Equal("Mine", d.potNameTextBox.text);
		Assert.Equal(2, SeedPasser.instance.seedCount[t]);
		Assert.True(d.savedSoundOff);
		string f = F("planterInfo.dat");
		DateTime old = DateTime.Now.AddHours(-1);
		File.SetLastWriteTime(f, old);
		EngineHost.Focus(false); Frames(3); EngineHost.Focus(true);
		Assert.Equal(old, File.GetLastWriteTime(f)); // paused playback
		Play(d);
		RunTo(14.5f); Assert.Equal(old, File.GetLastWriteTime(f));
		RunTo(16); Assert.NotEqual(old, File.GetLastWriteTime(f));
		File.SetLastWriteTime(f, old);
		RunTo(44.5f); Assert.Equal(old, File.GetLastWriteTime(f));
		RunTo(46); Assert.NotEqual(old, File.GetLastWriteTime(f));
		EngineHost.Focus(false); Frames(3);
		File.SetLastAccessTime(f, DateTime.Now.AddMinutes(-29));
		EngineHost.Focus(true); Frames(2);
		Assert.Same(d, Find<DataManager>());
		EngineHost.Focus(false); Frames(3);
		File.SetLastAccessTime(f, DateTime.Now.AddMinutes(-31));
		EngineHost.Focus(true); Frames(2);
		Assert.NotSame(d, Find<DataManager>());
		Assert.True(Find<DataManager>().playbackUI.enabled);
	}

	[Fact] // a corrupt save quits twice and stays; the third start restores the backup and goes to LostDataRecap
	public void CorruptSaveQuitsTwiceThenRestoresBackup()
	{
		DataManager d = NewPot();
		int count = Plants(d).Length;
		Save(d);
		Assert.True(File.Exists(F("planterInfo_BackupA.dat")));
		File.WriteAllText(F("planterInfo.dat"), "not a save");
		for (int i = 1; i <= 2; i++)
		{
			Resume();
			Assert.True(EngineHost.quitRequested);
			Assert.Equal(i, PlayerPrefs.GetInt("crashCount"));
			Assert.Equal("not a save", File.ReadAllText(F("planterInfo.dat")));
		}
		Resume();
		Assert.Equal("LostDataRecap", Scene);
		Assert.Equal(File.ReadAllBytes(F("planterInfo_BackupA.dat")), File.ReadAllBytes(F("planterInfo.dat")));
		Assert.Equal("not a save", File.ReadAllText(F("planterInfo_back.dat")));
		Find<BackToLoadLevel>().GetComponentInChildren<Button>().onClick.Invoke(); Frames(2);
		Assert.Equal(count, Plants(Find<DataManager>()).Length);
	}

	[Fact] // backup A, then B, then the older one is replaced only once the newer is a day old
	public void BackupsAlternateDaily()
	{
		DataManager d = NewPot();
		string a = F("planterInfo_BackupA.dat"), b = F("planterInfo_BackupB.dat");
		Save(d);
		Assert.True(File.Exists(a) && File.Exists(F("sc_BackupA.dat")) && !File.Exists(b));
		Save(d);
		Assert.True(File.Exists(b) && File.Exists(F("sc_BackupB.dat")));
		DateTime now = DateTime.Now, ta = now.AddHours(-2), tb = now.AddHours(-3);
		File.SetLastWriteTime(a, ta); File.SetLastWriteTime(b, tb);
		Save(d);
		Assert.Equal(tb, File.GetLastWriteTime(b));
		File.SetLastWriteTime(a, ta = now.AddHours(-25)); File.SetLastWriteTime(b, now.AddHours(-49));
		Save(d);
		Assert.True(File.GetLastWriteTime(b) > now.AddMinutes(-1));
		Assert.Equal(ta, File.GetLastWriteTime(a));
		File.SetLastWriteTime(b, now.AddHours(-24.5));
		Save(d);
		Assert.True(File.GetLastWriteTime(a) > now.AddMinutes(-1));
	}

	[Fact] // loadPlayerPrefBackups rewrites sc.dat and l.dat from PlayerPrefs, which the next start reads, or into the live passers
	public void PlayerPrefBackupsRewriteSeedsAndKeys()
	{
		NewPot();
		PlantType t = EnumPlantValues.allPlantTypes[1];
		DateTime lfs = DateTime.Now.AddDays(-3);
		PlayerPrefs.SetInt(t.ToString(), 4); PlayerPrefs.SetInt("ap", 1); PlayerPrefs.SetString("lfs", lfs.ToString()); PlayerPrefs.Save();
		Restart();
		DataManager.loadPlayerPrefBackups();
		File.Delete(F("PlayerPrefs.json"));
		Resume();
		Assert.Equal(4, SeedPasser.instance.seedCount[t]);
		Assert.True(DataPasser.instance.hasAptKey && !DataPasser.instance.hasCatKey);
		Assert.Equal(lfs.ToString(), DataPasser.instance.lastFreeSeedling.ToString());
		PlayerPrefs.SetInt(t.ToString(), 7); PlayerPrefs.SetInt("ck", 1);
		DataManager.loadPlayerPrefBackups(); // in a running game the passers take the values
		Assert.Equal(7, SeedPasser.instance.seedCount[t]);
		Assert.True(DataPasser.instance.hasCatKey);
	}

	[Fact] // environments 2 and 1 keep their own save slots and get the cat and the grove
	public void EnvironmentsHaveOwnSlotsAndProps()
	{
		Boot(); DataPasser.instance.EnviromentNumber = 2; Scenes.MakePicks(1, 4, "Cats"); Frames(5);
		Assert.True(File.Exists(F("planterInfo2.dat")) && !File.Exists(F("planterInfo.dat")));
		Assert.True(Has("CatHead(Clone)") && !Has("Apartments(Clone)") && !Has("Grove(Clone)"));
		DataPasser.instance.EnviromentNumber = 1; Go("Pot"); Frames(3);
		Assert.True(File.Exists(F("planterInfo1.dat")) && Has("Grove(Clone)") && !Has("CatHead(Clone)"));
	}

	[Fact] // Environment leads to the picked slot (with its props); a new run takes the newest slot; Back from an environment pick returns to the slot it left
	public void NewestSlotIsTakenWhenNoneAsked()
	{
		DataManager d = NewPot(1, 4, "Home");
		DataPasser dp = DataPasser.instance;
		Click(d, "Environment"); Frames(3);
		Assert.Equal("PotSelection", Scene);
		Assert.Equal(DataPasser.Process.ENVIROMENT, dp.process);
		dp.EnviromentNumber = 3; dp.PotName = "Urban"; Go("Pot"); Frames(3);
		Assert.True(File.Exists(F("planterInfo3.dat")) && Has("Apartments(Clone)"));
		Restart(); Boot(); Frames(1);
		dp = DataPasser.instance;
		Assert.Equal(3, dp.EnviromentNumber);
		Assert.Equal("Urban", Find<DataManager>().potNameTextBox.text);
		Play(Find<DataManager>()); // the menu shows once playback is over
		Click(Find<DataManager>(), "Environment"); Frames(3);
		dp.EnviromentNumber = 0; dp.PotName = "Home"; Go("Pot");
		Assert.False(Has("Apartments(Clone)"));
		Play(Find<DataManager>());
		Click(Find<DataManager>(), "Environment"); Frames(3);
		Find<Back>().backPressed(); Frames(2);
		Assert.Equal(0, dp.EnviromentNumber);
		Assert.False(Has("Apartments(Clone)"));
		File.SetLastWriteTime(F("planterInfo3.dat"), DateTime.Now.AddHours(-1));
		Restart(); Boot(); Frames(1);
		Assert.Equal(0, DataPasser.instance.EnviromentNumber);
		Assert.Equal("Home", Find<DataManager>().potNameTextBox.text);
		Assert.False(Has("Apartments(Clone)"));
	}

	[Fact] // a repot keeps the plants with the new pot and name; Back undoes a repot or environment pick, else steps back a scene
	public void RepotAndBack()
	{
		NewPot(1, 4, "Old");
		DataManager d = Resume();
		string[] before = Look(d);
		DataPasser dp = DataPasser.instance;
		Play(d); // the menu shows once playback is over
		Click(d, "Repot"); Frames(3);
		Assert.Equal("PotSelection", Scene);
		Assert.Equal(DataPasser.Process.REPOT, dp.process);
		dp.PotSelection = 3; dp.PotName = "New";
		Go("NameSelection"); Find<Back>().backPressed(); Frames(2);
		Assert.Equal("Pot", Scene);
		Assert.Equal(DataPasser.Process.IDLE, dp.process);
		Assert.Equal("Old", dp.PotName);
		Assert.Equal(0, Find<DataManager>().potAnimator.potType);
		Play(Find<DataManager>());
		Click(Find<DataManager>(), "Repot"); Frames(3);
		dp.PotSelection = 3; dp.PotName = "New"; Go("Pot");
		d = Find<DataManager>();
		Assert.Equal(before, Look(d));
		Assert.Equal(2, d.potAnimator.potType);
		Assert.Equal("New", d.potNameTextBox.text);
		Play(d); // the repot is saved on the way out, well before the autosave
		Click(d, "Environment"); Frames(3);
		Assert.Equal("PotSelection", Scene);
		dp.EnviromentNumber = 2;
		Find<Back>().backPressed(); Frames(2);
		Assert.Equal("Pot", Scene);
		Assert.Equal(0, dp.EnviromentNumber);
		d = Find<DataManager>();
		Assert.Equal(2, d.potAnimator.potType);
		Assert.Equal("New", d.potNameTextBox.text);
		Go("NameSelection"); Find<Back>().backPressed(); Frames(2);
		Assert.Equal("PlantSelection", Scene);
	}

	[Fact] // restart is offered only once every plant is dead; the restart flow makes a new pot in place of the old
	public void RestartOfferedWhenAllDeadAndMakesNewPot()
	{
		UnityEngine.Random.InitState(2);
		Boot(); Scenes.MakePicks(1, 4, "Old"); EngineHost.Frame();
		RestartPotConfirmation r = Find<RestartPotConfirmation>();
		Assert.False(r.button.activeSelf); // hidden from the first frame of a pot of living plants
		Frames(4);
		DataManager d = Find<DataManager>();
		Plant[] p = Plants(d);
		for (int i = 1; i < p.Length; i++) p[i].water = 0;
		Frames(40);
		Assert.False(r.button.activeSelf);
		p[0].water = 0; Frames(40);
		Assert.True(r.button.activeSelf);
		r.button.GetComponent<Button>().onClick.Invoke();
		r.rest.GetComponent<Button>().onClick.Invoke(); Frames(2);
		Assert.Equal("PotSelection", Scene);
		Scenes.MakePicks(2, 6, "Fresh"); Frames(5);
		d = Resume();
		Assert.All(Plants(d), x => Assert.True(!x.isDead && x.variety == EnumPlantValues.allPlantTypes[5]));
		Assert.Equal(1, d.potAnimator.potType);
		Assert.Equal("Fresh", d.potNameTextBox.text);
	}
}
