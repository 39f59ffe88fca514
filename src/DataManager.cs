using UnityEngine;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
#if UNITY_EDITOR
	using UnityEditor;
#endif
using UnityEngine.SceneManagement;

public class DataManager : MonoBehaviour
{
	[NonSerialized] public bool firstPlay = true;

	private DateTime vacationReturnReference;

	public Canvas        menu;

	public Text          potNameTextBox;
	public int           plantSelection;
	public Selector      selector;
	public GameObject    plantParent;
	public GameObject    potMama;

	public PotAnimator   pot;

	public Transform prefabGrove;
	public Transform prefabCats;
	public Transform prefabApartment;
	PlantManager plantManager;
	GrassManager grassManager;
	SeedPasser   seedpasser;

	DataPasser dataPasser;

	Material skybox;

	public string saveName;

	[NonSerialized] public MusicManager musicManager;

	public bool started = false;
	[NonSerialized] public bool savedSoundOff = false;
	public Canvas  playbackUI;
	public PotAnimator potAnimator;

	public const float SAVE_FREQ = 30;
	FileStream FILE;
	PlanterData DATA;
	PlantData[] DPLANTS;
	GrassData[] DGRASS;
	float nextsave = 15;
	private bool currentlyFocused = true;



	void Update()
	{
		if(started && Time.timeSinceLevelLoad > nextsave)
		{
			Save();
			nextsave += SAVE_FREQ;
		}
	}

	void Start()
	{
		vacationReturnReference = DateTime.MinValue;
		dataPasser = FindObjectOfType<DataPasser>();

		if(dataPasser != null && dataPasser.EnviromentNumber > 0)
		{
			saveName = "/planterInfo" + dataPasser.EnviromentNumber + ".dat";
		} else if(dataPasser.EnviromentNumber == 0){
			saveName = "/planterInfo.dat";
		}else{

			//autodetect the most recently saved plant.

			saveName = "/planterInfo.dat";
			string dir = Application.persistentDataPath;
			for( int i = 1; i < 4; i++) 
			{
				string s = "/planterInfo" + i + ".dat";
				if(File.GetLastWriteTime(dir + s) > File.GetLastWriteTime(dir + saveName)){
					saveName = s;
				}
			}
		}

		if(saveName == "/planterInfo.dat")
		{
			dataPasser.EnviromentNumber = 0;
		}else{
			string s =	saveName.Replace( "/planterInfo", string.Empty);
			dataPasser.EnviromentNumber = int.Parse(s.Replace( ".dat", string.Empty));
		}
		dataPasser.originalEnviromentNumber = dataPasser.EnviromentNumber;

		plantManager = FindObjectOfType<PlantManager>();
		grassManager = FindObjectOfType<GrassManager>();
		seedpasser = FindObjectOfType<SeedPasser>();


		if(dataPasser.process == DataPasser.Process.RESTART)
		{
			firstPlay = true;
		}
		else
		{
			bool result = Load();
			if(!firstPlay && !result)
			{
				Debug.Log("Something is probably wrong. It's not the first play, but we weren't able to load successfully.");
			}
		}

		if(firstPlay)
		{
			dataPasser.process = DataPasser.Process.START;

			playbackUI.enabled = false;
			Time.timeScale = 1;
			savedSoundOff = false;

			plantSelection = 3;

			Dictionary<PlantType, int> sc = new Dictionary<PlantType, int>(PlantTypeComparer.instance);
			for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
			{
				sc.Add(EnumPlantValues.allPlantTypes[i],0);
			}
			if(dataPasser != null)
			{
				plantSelection = dataPasser.PlantSelection - 1;
				potNameTextBox.text = dataPasser.PotName;
			}

			if(seedpasser.seedCount == null) 
			{
				seedpasser.seedCount = sc;
			}

			plantManager.RandomizePlantLayout();
			plantManager.PlantLayoutAccepted();

			for( int i = 0; i < 20; i++)
			{
				grassManager.makeGrass(true);
			}

			dataPasser.process = DataPasser.Process.IDLE;

			Save();
		}
		else
		{
			plantManager.PlantLayoutAccepted();
			if(playbackUI.isActiveAndEnabled)
			{
				menu.gameObject.SetActive(false);
			}

		}

		if(saveName == "/planterInfo1.dat") //make the grove
		{
			UnityEngine.Object.Instantiate(prefabGrove);
		}
		if(saveName == "/planterInfo2.dat") //make cat head
		{
			UnityEngine.Object.Instantiate(prefabCats);
		}
		if(saveName == "/planterInfo3.dat") //make the fancy apt buildings
		{
			UnityEngine.Object.Instantiate(prefabApartment);
		}
	}



	void OnDestroy()
	{
		if(saveName == "/planterInfo1.dat")
		{
			RenderSettings.fog = false;
			RenderSettings.skybox = skybox;
		}
	}


	public void PlantLayoutAccepted()
	{
		started = true;
		potAnimator.setup();
		if(firstPlay)
		{
			menu.gameObject.SetActive(true);
			GetComponent<UIManager>().captureTime();

		}
		firstPlay = false;
	}



	public void Save()
	{
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		if(!started) return;

		if(DATA != null) return; // still saving! 

		string path = Application.persistentDataPath + saveName;
		if(IsFileLocked(path)) return;

		if(Time.timeScale < .01f) return;

		Debug.Log("started save");

		if(!GetComponent<UIManager>().justSavedForNursery)
		{
			Resources.UnloadUnusedAssets();
		}

		Coroutine serializing = null;
		try{
			DATA = new PlanterData();
			DATA.dict = new Dictionary<string, object>();


			DATA.dict["time"] = DateTime.Now;
			Plant[] plants = plantParent.GetComponentsInChildren<Plant>();
			Grass[] grass = plantParent.GetComponentsInChildren<Grass>();
			DATA.dict["_plants"] = new PlantData[plants.Length];
			DATA.dict["_grass"] = new GrassData[grass.Length];
			DPLANTS = (PlantData [])DATA.dict["_plants"];
			DGRASS = (GrassData [])DATA.dict["_grass"];

			DATA.dict["potType"] = potAnimator.potType;
			DATA.dict["potName"] = potNameTextBox.text;
			DATA.dict["plantSelection"] = plantSelection;
			DATA.dict["sNames"] = selector.sNames;

			AnimatorStateInfo asi;
			Vector3 v;
			Quaternion q;

			int pNum = 0;
			for(int i = 0; i < plants.Length; i++)
			{
				if(!plants[i].isGhosted())
				{
					DPLANTS[pNum] = new PlantData();
					DPLANTS[pNum].dict = new Dictionary<string, object>();
					Dictionary<string, object> d = DPLANTS[pNum].dict;
					d["variety"] = plants[i].variety;

					plants[i].fallUntilPlanted();

					v = plants[i].transform.position;
					d["posX"] = v.x;
					d["posY"] = v.y;
					d["posZ"] = v.z;

					v = plants[i].transform.localScale;
					d["scaleX"] = v.x;
					d["scaleY"] = v.y;
					d["scaleZ"] = v.z;

					q = plants[i].transform.localRotation;
					d["rotW"] = q.w;
					d["rotX"] = q.x;
					d["rotY"] = q.y;
					d["rotZ"] = q.z;
				
					d["name"] = plants[i].personalName;
					d["model"] = plants[i].modelOpt;
					d["material"] = plants[i].colorOpt;
					d["growthPct"] = 1f;
					d["hasMatured"] = plants[i].hasMatured;
				
					asi = plants[i].animator.GetCurrentAnimatorStateInfo(0);
					if (asi.IsName("Grow")) {
						d["growthPct"] = asi.normalizedTime;
					}
					d["water"] = plants[i].water;
					d["lastParched"] = plants[i].lastParched;
					if(plants[i].plantFlower != null && plants[i].plantFlower.gameObject.activeSelf && !plants[i].plantFlower.timeToWilt)
					{
						if(plants[i].plantFlower.flowerStateInfo.normalizedTime > 0f){
							d["flowerGrowthPct"] = plants[i].plantFlower.flowerStateInfo.normalizedTime;
						}
						d["begunFlowering"] = plants[i].plantFlower.timeFlowerReachedMaturity;
						d["matureFlower"] = plants[i].plantFlower.matureFlower;
					}
					pNum++;
				}
			}
			for(int i = 0; i < grass.Length; i++)
			{
				DGRASS[i] = new GrassData();
				DGRASS[i].dict = new Dictionary<string, object>();
				Dictionary<string, object> d = DGRASS[i].dict;
				v = grass[i].transform.position;
				d["posX"] = v.x;
				d["posY"] = v.y;
				d["posZ"] = v.z;

				v = grass[i].transform.localScale;
				d["scaleX"] = v.x;
				d["scaleY"] = v.y;
				d["scaleZ"] = v.z;

				q = grass[i].transform.localRotation;
				d["rotW"] = q.w;
				d["rotX"] = q.x;
				d["rotY"] = q.y;
				d["rotZ"] = q.z;
			}
			serializing = StartCoroutine(serialize());

			SaveSeedCounts(seedpasser);

			Settings settings = new Settings();
			settings.dict = new Dictionary<string, object>();
			settings.dict["savedSoundOff"] = (AudioListener.volume < 1f);
			settings.dict["vacationReturnReference"] = vacationReturnReference;

			FileStream file = File.Create(Application.persistentDataPath + "/settings.dat");
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(file, settings);
			file.Close();
		}
		catch (System.Exception e)
		{
			Debug.Log("Message " + e.Message);
			// Once serialize has started, it clears DATA itself.
			if(serializing == null) DATA = null;
		}

		string locksName = "/l.dat";
		string seedCountName = "/sc.dat";
		string dir = Application.persistentDataPath;

		if(File.Exists(dir + saveName)) 
		{
			if(File.Exists(dir + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat") &&
			   File.Exists(dir + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat"))
			{
				DateTime BackA = File.GetLastWriteTime(dir + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat");
				DateTime BackB = File.GetLastWriteTime(dir + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat");

				if(BackA > BackB)
				{	
					BackA = BackA.AddDays(1);
					if(BackA < DateTime.Now)
					{
						File.Copy(dir + saveName, dir + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
						if(File.Exists(dir + locksName))
						{
							File.Copy(dir + locksName, dir + locksName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
						}
						File.Copy(dir + seedCountName, dir + seedCountName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
					}
				} else {
					BackB = BackB.AddDays(1);
					if(BackB < DateTime.Now)
					{
						File.Copy(dir + saveName, dir + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);
						if(File.Exists(dir + locksName))
						{
							File.Copy(dir + locksName, dir + locksName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);
						}
						File.Copy(dir + seedCountName, dir + seedCountName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);
					}
				}

			} else if(!File.Exists(dir + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat")){

				File.Copy(dir + saveName, dir + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);
				if(File.Exists(dir + locksName))
				{
					File.Copy(dir + locksName, dir + locksName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);
				}
				File.Copy(dir + seedCountName, dir + seedCountName.Replace( ".dat", string.Empty) + "_BackupA.dat", true);

			} else if(!File.Exists(dir + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat")){

				File.Copy(dir + saveName, dir + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
				if(File.Exists(dir + locksName))
				{
					File.Copy(dir + locksName, dir + locksName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
				}
				File.Copy(dir + seedCountName, dir + seedCountName.Replace( ".dat", string.Empty) + "_BackupB.dat", true);
			} 
		}

	}




	private IEnumerator serialize()
	{
		yield return null;

		string path = Application.persistentDataPath + saveName;
		while(IsFileLocked(path)) yield return null;

		try{
			FILE = File.Create(path);
			BinaryFormatter bf = new BinaryFormatter();
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");
			bf.Serialize(FILE, DATA);
			StartCoroutine(closeFile());
		}
		catch (System.Exception e)
		{
			Debug.Log("Message " + e.Message);
			if(FILE != null) FILE.Close();
			DATA = null;
		}
	}
	private IEnumerator closeFile()
	{
		yield return null;
		FILE.Close();
		DATA = null;
		DPLANTS = null;
		DGRASS = null;

		GetComponent<UIManager>().nurseryHelper();
	}

	public void saveLater(float t)
	{
		Invoke("Save", t);
	}






	public static bool LoadLocks(DataPasser dp)
	{
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		FileStream file;
		BinaryFormatter bf = new BinaryFormatter();

		if(File.Exists(Application.persistentDataPath + "/l.dat")) 
		{
			file = File.Open(Application.persistentDataPath + "/l.dat", FileMode.Open);

			try{
				Lock s = (Lock)bf.Deserialize(file);
				if(s.keys != null)
				{ 
					dp.hasCatKey = (bool)s.keys["ck"];
					dp.hasAptKey = (bool)s.keys["ap"];
					dp.hasGroveKey = (bool)s.keys["gr"];
					dp.lastFreeSeedling = (DateTime)s.keys["lfs"];
				}
				file.Close();
				return true;
			}
			catch(System.Exception e){
				Debug.Log(e.Message);
				file.Close();
				File.Delete(Application.persistentDataPath + "/l.dat");
				dp.lastFreeSeedling = System.DateTime.MinValue;
				dp.hasGroveKey =  File.Exists(Application.persistentDataPath + "/planterInfo1.dat");
				dp.hasCatKey = File.Exists(Application.persistentDataPath + "/planterInfo2.dat");
				dp.hasAptKey = 	File.Exists(Application.persistentDataPath + "/planterInfo3.dat");
				return false;
			}	
		}
		Debug.Log("LoadLocks fail: data not found");
		return false;
	}


	public static bool SaveLocks(DataPasser dp)
	{
		return SaveLocks(dp.hasCatKey, dp.hasAptKey, dp.hasGroveKey, dp.lastFreeSeedling);
	}

	public static bool SaveLocks(bool hasCatKey, bool hasAptKey, bool hasGroveKey, DateTime lastFreeSeedling)
	{
		try
		{
			PlayerPrefs.SetInt("ck", Convert.ToInt32(hasCatKey));
			PlayerPrefs.SetInt("ap", Convert.ToInt32(hasAptKey));
			PlayerPrefs.SetInt("gr", Convert.ToInt32(hasGroveKey));
			PlayerPrefs.SetString("lfs", lastFreeSeedling.ToString());
			PlayerPrefs.Save();
		}
		catch (System.Exception e)
		{
			Debug.Log("save locks to playerprefs failure: " + e.Message);
		}

		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		try
		{
			Lock s = new Lock();
			s.keys = new Dictionary<string, object>();
			s.keys["ck"] = hasCatKey;
			s.keys["ap"] = hasAptKey;
			s.keys["gr"] = hasGroveKey;
			s.keys["lfs"] = lastFreeSeedling;

			FileStream file = File.Create(Application.persistentDataPath + "/l.dat");
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(file, s);
			file.Close();
			Debug.Log("SaveLocks success");
			return true;
		}
		catch (System.Exception e)
		{
			Debug.Log("SaveLocks failure: " + e.Message);
			return false;
		}
	}

	public static bool SaveSeedCounts(SeedPasser sp)
	{
		if(sp.seedCount == null)
		{
			sp.seedCountInit();
		}
		return SaveSeedCounts(sp.seedCount);
	}

	public static bool SaveSeedCounts(Dictionary<PlantType, int> seedCount)
	{

		try
		{
			foreach (KeyValuePair<PlantType, int> entry in seedCount)
			{
				PlayerPrefs.SetInt(entry.Key.ToString(), entry.Value);
			}
			PlayerPrefs.Save();
			Debug.Log("SaveSeedCounts version 1 success");
		}
		catch (System.Exception e)
		{
			Debug.Log("SaveSeedCounts to playerprefs failure: " + e.Message);
		}


		try
		{
			System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

			SC s = new SC();
			s.sc	 = seedCount;

			FileStream file = File.Create(Application.persistentDataPath + "/sc.dat");
			BinaryFormatter bf = new BinaryFormatter();
			bf.Serialize(file, s);
			file.Close();
			Debug.Log("SaveSeedCounts version 0 success");
			return true;
		}
		catch (System.Exception e)
		{
			Debug.Log("SaveSeedCounts version 0 failure: " + e.Message);
			return false;
		}
	}

	protected virtual bool IsFileLocked(string path)
	{
		if (File.Exists(path))
		{
			FileStream stream = null;
			try
			{
				stream = File.Open(path, FileMode.Open);
			}
			catch (IOException) {
				return true;
			}
			finally
			{
				if (stream != null)
					stream.Close();
			}
		}
		return false;
	}

	void OnApplicationFocus(bool nowFocused) 
	{
		if(started && !RenameKeyBoard.typing){
			if(currentlyFocused && !nowFocused)
			{
				Save(); 
			}else if(!currentlyFocused && nowFocused)
			{
				if(Directory.GetLastAccessTime(Application.persistentDataPath + saveName).AddMinutes(30) < DateTime.Now)
				{
					SceneManager.LoadScene("Pot");
				}
			}
			currentlyFocused = nowFocused;
		}
	}

	public bool Load()
	{
		return mobileLoad();
	}


	public static void loadPlayerPrefBackups()
	{
		Debug.Log("loadPlayerPrefsBackups");
		Dictionary<PlantType, int> sc = new Dictionary<PlantType, int>(PlantTypeComparer.instance);
		for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
		{
			PlantType p = EnumPlantValues.allPlantTypes[i];
			sc[p] = PlayerPrefs.GetInt(  p.ToString(), 0 );
		}

		if(SeedPasser.instance == null) 
		{
			SaveSeedCounts(sc);
		}
		else
		{
			SeedPasser.instance.seedCount = sc;
			SaveSeedCounts(SeedPasser.instance);
		}


		bool hck = Convert.ToBoolean(PlayerPrefs.GetInt("ck", 0));
		bool hap = Convert.ToBoolean(PlayerPrefs.GetInt("ap", 0));
		bool hgr = Convert.ToBoolean(PlayerPrefs.GetInt("gr", 0));
		DateTime lfs = Convert.ToDateTime(PlayerPrefs.GetString("lfs", DateTime.Now.ToString()));

		DataPasser dp = FindObjectOfType<DataPasser>();

		if(dp == null) 
		{
			SaveLocks(hck, hap, hgr, lfs);
		}
		else
		{
			dp.hasCatKey = hck;
			dp.hasAptKey = hap;
			dp.hasGroveKey = hgr;
			dp.lastFreeSeedling = lfs;
			SaveLocks(dp);
		}

	}



	public bool mobileLoad()
	{
		System.Environment.SetEnvironmentVariable("MONO_REFLECTION_SERIALIZER", "yes");

		FileStream file;
		string path = Application.persistentDataPath + saveName;
		if(IsFileLocked(path)) return false;

		if(File.Exists(path)) {

			BinaryFormatter bf = new BinaryFormatter();
			file = File.Open(path, FileMode.Open);

			try{
				PlanterData s = (PlanterData)bf.Deserialize(file);

				playbackUI.enabled = true;
				Time.timeScale = 0.00000000001f;

				if( dataPasser.process == DataPasser.Process.REPOT )
				{
					pot.setPotType(dataPasser.PotSelection - 1);
				}
				else
				{
					pot.setPotType((int)s.dict["potType"]);
					dataPasser.originalPotSelection = (int)s.dict["potType"];
				}


				Dictionary<PlantType, int> sc = new Dictionary<PlantType, int>(PlantTypeComparer.instance);
				if(!File.Exists(Application.persistentDataPath + "/sc.dat") && 
					!File.Exists(Application.persistentDataPath + "/planterInfo_back.dat"))
				{
					if(seedpasser.seedCount == null) 
					{
						sc = (Dictionary<PlantType, int>)s.dict["seedCount"];
						for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
						{
							if(!sc.ContainsKey( EnumPlantValues.allPlantTypes[i] ))
							{
								sc[ EnumPlantValues.allPlantTypes[i] ] = 0;
							}
						}
						seedpasser.seedCount = sc;
					}
					else
					{
						sc = seedpasser.seedCount;
					}
				}
				else if(!File.Exists(Application.persistentDataPath + "/sc.dat"))
				{
					if(seedpasser.seedCount != null) 
					{
						sc = seedpasser.seedCount;
					}
				}
				else 
				{
					FileStream f3 = File.Open(Application.persistentDataPath + "/sc.dat", FileMode.Open);

					try{
						SC s3 = (SC)bf.Deserialize(f3);
						if(seedpasser.seedCount == null) 
						{
							sc = s3.sc;
							for(int i = 0; i < EnumPlantValues.allPlantTypes.Length; i++)
							{
								if(!sc.ContainsKey( EnumPlantValues.allPlantTypes[i] ))
								{
									sc[ EnumPlantValues.allPlantTypes[i] ] = 0;
								}
							}
							seedpasser.seedCount = sc;
						}
						else
						{
							sc = seedpasser.seedCount;
						}
						f3.Close();
					}
					catch(System.Exception e)
					{
						Debug.Log(e.Message);
						f3.Close();
						File.Delete(Application.persistentDataPath + "/sc.dat");
						if(seedpasser.seedCount != null) 
						{
							sc = seedpasser.seedCount;
						}
					}	

				}

				if(!File.Exists(Application.persistentDataPath + "/settings.dat"))
				{

				}
				else 
				{
					FileStream f4 = File.Open(Application.persistentDataPath + "/settings.dat", FileMode.Open);

					try{
						Settings s4 = (Settings)bf.Deserialize(f4);
						if(s4.dict != null && s4.dict.ContainsKey("savedSoundOff"))
						{
							savedSoundOff = (bool)s4.dict["savedSoundOff"];
						}

						f4.Close();

					}
					catch(System.Exception e)
					{
						Debug.Log(e.Message);
						f4.Close();
						File.Delete(Application.persistentDataPath + "/settings.dat");
					}	
				}



				plantSelection = (int)s.dict["plantSelection"];
				selector.sNames = (string[])s.dict["sNames"];


				if( dataPasser.process == DataPasser.Process.REPOT || dataPasser.process == DataPasser.Process.ENVIROMENT )
				{
					potNameTextBox.text = dataPasser.PotName;
					dataPasser.originalPotName = dataPasser.PotName;
				}
				else
				{
					potNameTextBox.text = (string)s.dict["potName"];
					dataPasser.originalPotName = (string)s.dict["potName"]; 
				}

				dataPasser.process = DataPasser.Process.IDLE;

				PlantData [] plants = (PlantData [])s.dict["_plants"];

				for(int i = 0; i < plants.Length; i++)
				{
					if(plants[i] == null) continue;
					Dictionary<string, object> d = plants[i].dict;
					Plant plant = plantManager.instantiate((PlantType)d["variety"]);
					if(plant != null)
					{
						plant.variety = (PlantType)d["variety"];
						plant.transform.parent = plantParent.transform;
						plant.transform.position = new Vector3((float)d["posX"], plantParent.transform.position.y, (float)d["posZ"]);
						plant.transform.localScale = new Vector3((float)d["scaleX"], (float)d["scaleY"], (float)d["scaleZ"]);
						plant.transform.localRotation = new Quaternion((float)d["rotX"], (float)d["rotY"], (float)d["rotZ"], (float)d["rotW"]);
						plant.water	= (float)d["water"];
						plant.personalName 	= (string)d["name"];
						plant.modelOpt 		= (int)d["model"];
						plant.setModel(true);
						plant.colorOpt 		= (int)d["material"];
						plant.lastParched 	= (DateTime)d["lastParched"];
						if(d.ContainsKey("begunFlowering") && plant.plantFlower != null)
						{
							plant.plantFlower.timeFlowerReachedMaturity = (DateTime)d["begunFlowering"];
							if(plant.plantFlower.timeFlowerReachedMaturity == DateTime.MaxValue)
							{
								plant.plantFlower.timeFlowerReachedMaturity = DateTime.MinValue;
							}
						}
						if(d.ContainsKey("flowerGrowthPct") && plant.plantFlower != null)
						{
							plant.plantFlower.growthPct = (float)d["flowerGrowthPct"];
						}
						if(d.ContainsKey("matureFlower") && plant.plantFlower != null)
						{
							plant.plantFlower.matureFlower = (bool)d["matureFlower"];
						}
						plant.firstStart = false;




						if(d.ContainsKey("hasMatured"))
						{
							plant.hasMatured = (bool)d["hasMatured"];
						}
						if(plant.hasMatured)
						{
							plant.animator.Play("Die",0,0.0f);
						}
						else
						{
							plant.animator.Play("Grow",0,(float)d["growthPct"]);
						}
					}
				}

				GrassData [] grass = (GrassData [])s.dict["_grass"];
				for(int i = 0; i < grass.Length; i++)
				{

					Grass g = grassManager.instantiate();
					if(g != null)
					{
						Dictionary<string, object> d = grass[i].dict;
						g.transform.parent = plantParent.transform;
						g.transform.position = new Vector3((float)d["posX"], plantParent.transform.position.y, (float)d["posZ"]);
						g.transform.localScale = new Vector3(1f, 1f, 1f);
						g.transform.localRotation = new Quaternion((float)d["rotX"], (float)d["rotY"], (float)d["rotZ"], (float)d["rotW"]);
						g.setup(false);
					}
				}

				playbackUI.GetComponentInChildren<Playback>().setLastPlayedTime((DateTime)s.dict["time"]);

				firstPlay = false;
				file.Close();
				PlayerPrefs.SetInt("crashCount", 0);
				PlayerPrefs.Save();
			}
			catch(System.Exception e){
				int cc = PlayerPrefs.GetInt("crashCount", 0);
				cc++;

				if(cc < 3)
				{
					Debug.Log("load unsuccessful: data corrupted? " + e.Message + "\n crash count = " + cc);
					PlayerPrefs.SetInt("crashCount", cc);
					PlayerPrefs.Save();
					file.Close();
					#if !UNITY_EDITOR
						Application.Quit();
					#endif
					return false;
				}


				PlayerPrefs.SetInt("crashCount", 1);
				PlayerPrefs.Save();
				string backupLock = "/l.dat";
				string backupSeedCount = "/sc.dat";

				if(file != null) file.Close();


				if(File.GetLastWriteTime(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_back.dat").AddDays(1) < DateTime.Now)
				{
					File.Copy(Application.persistentDataPath + saveName, 
						Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_back.dat", true);
					
					if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat", 
							Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupAa.dat", true);
					}
					if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat", 
							Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupBb.dat", true);
					}


					if(File.Exists(Application.persistentDataPath + backupLock))
					{
						File.Copy(Application.persistentDataPath + backupLock, 
							Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat", true);
					}
		
					if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat"))
					{
						File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat", 
							Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupAa.dat", true);
					}
					if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat", 
							Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupBb.dat", true);
					}

					if(File.Exists(Application.persistentDataPath + backupSeedCount))
					{
						File.Copy(Application.persistentDataPath + backupSeedCount, 
							Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_back.dat", true);
					}
		
					if(File.Exists(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupA.dat"))
					{
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupA.dat", 
							Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupAa.dat", true);
					}
					if(File.Exists(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupB.dat", 
							Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupBb.dat", true);
					}
				}



				if(File.Exists(Application.persistentDataPath + backupSeedCount))
				{
					File.Delete(Application.persistentDataPath + backupSeedCount);
				}
		
				if(File.Exists(Application.persistentDataPath + backupLock))
				{
					if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat") ||
						File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Delete(Application.persistentDataPath + backupLock);
					}
				}

				if(File.Exists(Application.persistentDataPath + "/settings.dat"))
				{
					File.Delete(Application.persistentDataPath + "/settings.dat");
				}

				if(File.Exists(Application.persistentDataPath + saveName))
				{
					File.Delete(Application.persistentDataPath + saveName);
				}


				if(UnityEngine.Random.Range(0, 2) == 1)
				{
					if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + saveName, true);
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + backupSeedCount, true);

						if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + backupLock, true);
						}
						else if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat", Application.persistentDataPath + backupLock, true);
						}
					}
					else if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + saveName, true);
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + backupSeedCount, true);

						if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + backupLock, true);
						}
						else if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat", Application.persistentDataPath + backupLock, true);
						}
					}
				}
				else 
				{
					if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + saveName, true);
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + backupSeedCount, true);

						if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupB.dat", Application.persistentDataPath + backupLock, true);
						}
						else if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat", Application.persistentDataPath + backupLock, true);
						}
					}
					else if(File.Exists(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat"))
					{
						File.Copy(Application.persistentDataPath + saveName.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + saveName, true);
						File.Copy(Application.persistentDataPath + backupSeedCount.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + backupSeedCount, true);

						if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_BackupA.dat", Application.persistentDataPath + backupLock, true);
						}
						else if(File.Exists(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat"))
						{
							File.Copy(Application.persistentDataPath + backupLock.Replace( ".dat", string.Empty) + "_back.dat", Application.persistentDataPath + backupLock, true);
						}
					}
				}

				SceneManager.LoadScene("LostDataRecap");
				
				return false;
			}	
		}
		else {
			firstPlay = true;
			if(!File.Exists(Application.persistentDataPath + "/planterInfo.dat"))
			{
				GetComponent<UIManager>().newGame = true;
			}
		}
		return !firstPlay;

	}
}
