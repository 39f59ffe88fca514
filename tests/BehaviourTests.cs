using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class BehaviourTests : Game
{
	/// <summary>
	/// Each call creates a separate named GameObject and returns the T component added to it.
	/// </summary>
	static T Make<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	// a new pot's photo is written and AlbumPhoto loads it, again after unload; Space writes a 4x screenshot
	[Fact]
	public void AlbumPhotoAndScreenshot()
	{
		NewPot();
		// NewPot writes the photo into this test's folder, and Assert.Single fails if the pattern
		// matches none or several files.
		string photo = Assert.Single(Directory.GetFiles(folder, "????-??-??_??-??-??.png"));
		AlbumPhoto album = new AlbumPhoto(photo);
		ExtendedTexture2D first = album.texture2D;
		Assert.Equal(photo, first.location);
		album.unload();
		Assert.NotSame(first, album.texture2D);
		// One frame is run because Unity defers Destroy to the end of the frame, so only then does
		// the old pic compare equal to null.
		Frames(1);
		Assert.True(first.pic == null); // the unloaded texture is destroyed
		Make<Screenshot>("Shot");
		EngineHost.SetKeys(KeyCode.Space);
		Frames(2);
		// The screenshot file name is built from Time.deltaTime, and the file is read back through
		// AlbumPhoto to get its pixel size.
		Texture2D shot = new AlbumPhoto(Path.Combine(folder, Time.deltaTime + ".png")).texture2D.pic;
		Assert.Equal(new[] { 2880, 5120 }, new[] { shot.width, shot.height });
	}

	// DemoInventory fulfils the known id and logs an unknown one; each tangle hands back a fresh copy of its stored bytes
	[Fact]
	public void PurchasesFulfilAndTangles()
	{
		DemoInventory inventory = Make<DemoInventory>("Inventory");
		inventory.Fulfill("100.gold.coins");
		inventory.Fulfill("100.GOLD.coins");
		// The product id match is case-sensitive, and the log must hold exactly these two lines in
		// this order.
		Assert.Equal(new[] { "You Got Money!", "Unrecognized productId \"100.GOLD.coins\"" }, EngineHost.log);
		foreach (Type t in new[] { typeof(AppleTangle), typeof(GooglePlayTangle) })
		{
			// The private static field is read by reflection and cloned, so the expected bytes
			// can't be changed by anything Data returns.
			byte[] data = (byte[])((byte[])t.GetField("data", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clone();
			byte[] got = (byte[])t.GetMethod("Data").Invoke(null, null);
			Assert.Equal(data, got);
			// The returned array is mutated, and a second Data call must still match, so each call
			// hands out a new array.
			got[0]++;
			Assert.Equal(data, t.GetMethod("Data").Invoke(null, null));
		}
	}

	// one material per shader name, named after the name's last part; an unknown shader throws; Dispose destroys them all
	[Fact]
	public void MaterialFactoryCachesAndDisposes()
	{
		EngineHost.AddShader("Hidden/Post FX/Bloom");
		MaterialFactory factory = new MaterialFactory();
		Material bloom = factory.Get("Hidden/Post FX/Bloom"), standard = factory.Get("Standard");
		Assert.Same(bloom, factory.Get("Hidden/Post FX/Bloom"));
		Assert.Same(Shader.Find("Hidden/Post FX/Bloom"), bloom.shader);
		Assert.Equal("PostFX - Bloom", bloom.name);
		Assert.Equal("PostFX - Standard", standard.name);
		Assert.Equal(HideFlags.DontSave, bloom.hideFlags);
		Assert.Throws<ArgumentException>(() => factory.Get("Hidden/None"));
		factory.Dispose();
		Frames(1);
		Assert.True(bloom == null && standard == null);
		// Unity objects convert to bool, so this shows Get builds a live material again after
		// Dispose emptied the cache.
		Assert.True(factory.Get("Standard"));
	}

	// Background spins its children by the parent's turn; Billboard faces the camera; Rotate spins unless touched
	[Fact]
	public void TransformBehaviours()
	{
		GameObject bg = null, star = null, board = null;
		Camera cam = null;
		EngineHost.Build(() =>
		{
			cam = Make<Camera>("Cam");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			board = Make<Billboard>("Board").gameObject;
			bg = new GameObject("Bg");
			star = EngineHost.Child(bg, "Star");
			bg.AddComponent<Background>();
		});
		// With the camera at z = -10 and the board at the origin, facing the camera means forward
		// points along -z.
		Assert.True(Vector3.Angle(board.transform.forward, Vector3.back) < 0.1f);
		Quaternion before = star.transform.localRotation;
		Frames(1);
		Assert.Equal(0f, Quaternion.Angle(before, star.transform.localRotation)); // the parent stands still
		// The parent is turned 10 degrees about y, so the star should gain about 10 degrees next
		// frame; moving the camera to x = 10 should swing the board's forward to +x.
		bg.transform.localRotation = Quaternion.AngleAxis(10, Vector3.up);
		cam.transform.position = new Vector3(10, 0, 0);
		Frames(1);
		Assert.InRange(Quaternion.Angle(before, star.transform.localRotation), 9.9f, 10.1f);
		Assert.True(Vector3.Angle(board.transform.forward, Vector3.right) < 0.1f);
		before = star.transform.localRotation;
		Frames(1);
		// A further frame with no new parent turn adds nothing, so Background applies only the
		// change since the previous frame.
		Assert.Equal(0f, Quaternion.Angle(before, star.transform.localRotation));
		Rotate spin = Make<Rotate>("Spin");
		spin.rotationSpeed = 90;
		Frames(60);
		// The test expects 60 frames at 90 degrees per second to come out near 90 degrees.
		Assert.InRange(Quaternion.Angle(Quaternion.identity, spin.transform.rotation), 89f, 91f);
		before = spin.transform.rotation;
		// Even a default Touch counts as touching and stops the spin for that frame.
		EngineHost.SetTouches(new Touch());
		Frames(1);
		Assert.Equal(0f, Quaternion.Angle(before, spin.transform.rotation));
	}

	// DestroyAfterTimer after its lifetime; DisableIfFirstPlay only on first play; DisableOnMobile components or object on mobile only; ChangeAnimSpeedTo
	[Fact]
	public void StartupBehaviours()
	{
		// Boot makes DataPasser.instance exist before its lastFreeSeedling is set.
		Boot();
		DestroyAfterTimer timer = Make<DestroyAfterTimer>("Timer");
		timer.lifeTime = 0.5f;
		GameObject[] targets = { new GameObject("T1"), new GameObject("T2") };
		EngineHost.Build(() => Make<DisableIfFirstPlay>("First").targets = new[] { targets[0] });
		DataPasser.instance.lastFreeSeedling = DateTime.Now;
		// Setting lastFreeSeedling before the second build makes only that one a later play, so
		// only targets[0] is disabled.
		EngineHost.Build(() => Make<DisableIfFirstPlay>("Later").targets = new[] { targets[1] });
		DisableOnMobile desktop = Make<DisableOnMobile>("Desktop");
		Frames(1);
		Assert.True(desktop.enabled && desktop.gameObject.activeSelf);
		// The platform is switched only after Desktop's frame, so Desktop stays as it was and the
		// objects made afterwards start on mobile.
		EngineHost.SetPlatform(RuntimePlatform.Android);
		DisableOnMobile parts = Make<DisableOnMobile>("Parts"), whole = Make<DisableOnMobile>("Whole");
		parts.justDisableComponents = true;
		Rotate other = parts.gameObject.AddComponent<Rotate>();
		ChangeAnimSpeedTo anim = Make<Animator>("Anim").gameObject.AddComponent<ChangeAnimSpeedTo>();
		anim.newspeed = 3;
		// The test expects 25 frames to stay under the 0.5 s lifetime and 10 more to pass it.
		Frames(25);
		Assert.True(timer);
		Assert.False(targets[0].activeSelf);
		Assert.True(targets[1].activeSelf);
		Assert.False(other.enabled || whole.gameObject.activeSelf);
		Assert.True(parts.gameObject.activeSelf);
		Assert.Equal(3f, anim.GetComponent<Animator>().speed);
		Frames(10);
		Assert.False(timer);
	}

	// AlphaThrob bounces the alpha while the panel is open; PlantLoop's preview pauses then takes the next colour; the wheel's keys drive its motion amount
	[Fact]
	public void AnimatedBehaviours()
	{
		Boot();
		SceneManager.LoadScene("PlantSelection");
		Frames(2);
		PlantLoop loop = Find<PlantLoop>();
		Assert.Equal(2.5f, loop.anima.speed);
		for (int i = 1; i <= 2; i++)
		{
			loop.pauseStarter();
			Assert.False(loop.anima.enabled);
			Frames(31);
			Assert.True(loop.anima.enabled);
			// The i % 2 index expects the preview to take option 1, then option 0.
			Assert.Same(loop._colorOptions[i % 2]._materials[0], loop.GetComponent<SkinnedMeshRenderer>().sharedMaterial);
		}
		loop.pauseStarter();
		loop.deSelectAndPause();
		Frames(31);
		// deSelectAndPause keeps the animator disabled past the wait that re-enabled it above.
		Assert.False(loop.anima.enabled);
		GameObject panel = new GameObject("Panel");
		AlphaThrob throb = null;
		EngineHost.Build(() => { throb = Make<Image>("Glow").gameObject.AddComponent<AlphaThrob>(); throb.value = 0.1f; throb.replenishUI = panel; });
		float low = 1;
		// The frame runs after each sample, so this keeps the lowest alpha seen over six frames.
		for (int i = 0; i < 6; i++, Frames(1)) low = Math.Min(low, throb.img.color.a);
		Assert.InRange(low, 0.49f, 0.61f);
		// An alpha above the low shows the throb turned back upward.
		Assert.True(throb.img.color.a > low + 0.05f);
		panel.SetActive(false);
		Frames(1);
		float a = throb.img.color.a;
		Frames(3);
		Assert.Equal(a, throb.img.color.a);
		MeshRenderer blur = Make<MeshRenderer>("Blur");
		// The Standard material gives GetFloat a material to read _MotionAmount from.
		blur.material = new Material(Shader.Find("Standard"));
		ExampleWheelController wheel = Make<Rigidbody>("Wheel").gameObject.AddComponent<ExampleWheelController>();
		wheel.acceleration = 1000;
		wheel.motionVectorRenderer = blur;
		EngineHost.SetKeys(KeyCode.UpArrow);
		Frames(3);
		Assert.Equal(0.25f, blur.material.GetFloat("_MotionAmount"));
		EngineHost.SetKeys(KeyCode.DownArrow);
		Frames(6);
		Assert.Equal(-0.25f, blur.material.GetFloat("_MotionAmount"));
	}

	// the sated action fires each frame only while every plant has 35 water; the deletion prompt shows the plant's name or kind and picture
	[Fact]
	public void PotBehaviours()
	{
		DataManager data = NewPot();
		Plant[] plants = data.plantParent.GetComponentsInChildren<Plant>();
		int fired = 0;
		DoActionWhenAllPlantsAreSated sated = Make<DoActionWhenAllPlantsAreSated>("Sated");
		sated.plantParent = data.plantParent;
		sated.action = new UnityEngine.Events.UnityEvent();
		sated.action.AddListener(() => fired++);
		// Every plant is set above 35 water, so each of the two frames fires the action once.
		foreach (Plant p in plants) p.water = 36;
		Frames(2);
		Assert.Equal(2, fired);
		// One plant below 35 stops the action, so the count stays at 2.
		plants[0].water = 34;
		Frames(2);
		Assert.Equal(2, fired);
		ConfirmPlantDeletionUI confirm = Make<ConfirmPlantDeletionUI>("Confirm");
		confirm.graphic = Make<Image>("Graphic");
		confirm.plantName = Make<Text>("Name");
		// An empty personal name makes setup fall back to the scientific name.
		plants[0].personalName = "";
		confirm.setup(plants[0]);
		Assert.Equal(plants[0].scientificName, confirm.plantName.text);
		Assert.Same(plants[0].uiSprite, confirm.graphic.sprite);
		plants[0].personalName = "Bob";
		confirm.setup(plants[0]);
		Assert.Equal("Bob", confirm.plantName.text);
	}
}
