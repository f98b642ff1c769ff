/*
 * Keeps a fixed row of merge slots (techBases) holding item definitions, restores them from a
 * comma-separated save string at start, and writes that string back after each change. While the
 * tech camera is the main camera, pressing on an occupied slot picks up its object and dragging
 * moves it. On release, the object merges with a same-id item, moves into an empty slot, or snaps
 * back. A merge normally replaces the target with the next definition, but at the cap from
 * GetMaxTech both slots empty, the cap rises and diamonds are awarded. GiveNewtech fills the first
 * empty slot.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TechController : MonoBehaviour
{
	public TechBase[] techBases;
	public List<TechDefinition> techs;
	public int techMaxLevelCount;
	public bool hasShownHelp;
	public TechDefinition bestObjectActive;
	Transform movingTechTransform;
	TechBase movingTechBase;
	Vector3 posOffset, posHelp;

	void Start()
	{
		// Each item's position in this list equals its id, so the techs[id] and techs[id+1]
		// lookups depend on this order.
		techs = new List<TechDefinition>();
		techs.Add(new TechDefinition(0, "Hammer", "hammer", "hammer"));
		techs.Add(new TechDefinition(1, "Axe", "axe", "axe"));
		techs.Add(new TechDefinition(2, "Book", "book", "book"));
		techs.Add(new TechDefinition(3, "Bag", "bag", "bag"));
		techs.Add(new TechDefinition(4, "Spatula", "spatula", "spatula"));
		techs.Add(new TechDefinition(5, "Wrench", "wrench", "wrench"));
		techs.Add(new TechDefinition(6, "Binoculars", "binoculars", "binoculars"));
		techs.Add(new TechDefinition(7, "Chainsaw", "chainsaw", "chainsaw"));
		techs.Add(new TechDefinition(8, "Needle", "needle", "needle"));
		techs.Add(new TechDefinition(9, "Drill", "drill", "drill"));
		techs.Add(new TechDefinition(10, "Walkie talkie", "walkie", "walkie"));
		techs.Add(new TechDefinition(11, "Skate", "skate", "skate"));
		techs.Add(new TechDefinition(12, "Energy drink", "energy", "energy"));
		techs.Add(new TechDefinition(13, "Camera", "camera", "camera"));
		techs.Add(new TechDefinition(14, "Smartphone", "smartphone", "smartphone"));
		techs.Add(new TechDefinition(15, "Tablet", "tablet", "tablet"));

		techMaxLevelCount = God.userSaveData.techMaxLevelCount;
		string cad = God.userSaveData.TechStates;
		if(!string.IsNullOrEmpty(cad))
		{
			// Holds one entry per slot in slot order, and empty entries leave a slot untouched;
			// for example "0,,3," splits to "0", "", "3", "", filling slot 0 with id 0 and slot 2
			// with id 3.
			string[] pieces = cad.Split(","[0]);
			for(int i = 0; i<pieces.Length; i++)
			{
				if(pieces.Length > i && !string.IsNullOrEmpty(pieces[i]) && techBases.Length > i)
				{
					try
					{
						int techId = int.Parse(pieces[i]);
						techBases[i].Init(techs[techId], false);
					}
					catch (UnityException)
					{
						//NO SE PUDO INICIALIZAR ALGUN OBJETO, TAL VEZ SE MATÓ TODO EL JUEGO?
					}
				}
			}
		}

		hasShownHelp = God.gameStates.LoadState<bool>("tech-help-menu");

		God.ui.hud.CheckCanShowTechs();
		God.ui.hud.SetCanBuyTechs();
	}

	void Update()
	{
		
		if(Camera.main == Game.instance.techCamera)
		{
			// Pickup only happens with no active tutorial step and only from a slot holding an
			// item; posOffset keeps the grab point so the object does not jump to the cursor.
			if(Input.GetMouseButtonDown(0) && Game.instance.tutorial.activeStep == null)
			{
				RaycastHit hit = new RaycastHit();
				Ray ray = Game.instance.techCamera.ScreenPointToRay(Input.mousePosition);
				if (Physics.Raycast(ray, out hit, 25.0f))
				{
					if (hit.collider.tag == "techBase")
					{
						GameObject obj = hit.collider.gameObject;
						TechBase obtechBase = obj.GetComponent<TechBase>();
						if (obtechBase != null && obtechBase.techdef != null)
						{
							posOffset = obtechBase.obj.transform.position - Game.instance.techCamera.ScreenToWorldPoint(Input.mousePosition);
							movingTechTransform = obtechBase.obj.transform;
							movingTechBase = obtechBase;
						}
					}
				}
			}
			if(Input.GetMouseButton(0))
			{
				if(movingTechTransform != null)
				{
					posHelp = Game.instance.techCamera.ScreenToWorldPoint(Input.mousePosition) + posOffset;
					// Only x and y follow the cursor; the object keeps its own depth.
					posHelp.z = movingTechTransform.position.z;
					movingTechTransform.position = posHelp;
				}
			}
			if(Input.GetMouseButtonUp(0))
			{
				if(movingTechTransform != null)
				{
					RaycastHit hit = new RaycastHit();
					Ray ray = Game.instance.techCamera.ScreenPointToRay(Input.mousePosition);
					if (Physics.Raycast(ray, out hit, 25.0f))
					{
						if (hit.collider.tag == "techBase")
						{
							GameObject obj = hit.collider.gameObject;
							TechBase obtechBase = obj.GetComponent<TechBase>();
							if (obtechBase != null)
							{
								// A different slot with the same id merges, and an empty slot
								// receives the definition while the source is cleared; dropping
								// back on the same slot or on a different item snaps the object
								// back.
								if(movingTechBase != obtechBase && obtechBase.techdef != null && obtechBase.techdef.id == movingTechBase.techdef.id)
								{
									CombineObjects(movingTechBase, obtechBase);
								}
								else if(movingTechBase != obtechBase && obtechBase.techdef == null)
								{
									obtechBase.Init(movingTechBase.techdef, false);
									movingTechBase.Init();
									SaveState();
									God.sound.playSound("tech_place");
								}
								else
								{
									ReturnObjectToBase();
								}
							}
						}
						else
						{
							ReturnObjectToBase();
						}
					}
					else
					{
						ReturnObjectToBase();
					}
					
					// Cleared after every release so the next press starts a fresh drag.
					movingTechBase = null;
					movingTechTransform = null;
				}
			}
		}
	}

	public int GetMaxTech()
	{
		// For example, with techMaxLevelCount 0 the cap is 6, so merging two id 5 items (5+1 >= 6)
		// takes the prize branch instead of producing id 6; the result never exceeds the 16
		// definitions.
		return Mathf.Min(6 + techMaxLevelCount, techs.Count);
	}

	public void ReturnObjectToBase()
	{
		// An object rests at its slot's local origin, so zeroing its local position puts it back.
		movingTechTransform.localPosition = Vector3.zero;
		God.sound.playSound("tech_return");
	}

	public void CombineObjects(TechBase t1, TechBase t2)
	{
		if(t1.techdef == null || t2.techdef == null) return;
		if(t1.techdef.id != t2.techdef.id) return;

		// In the prize branch both slots are cleared and the raised cap is stored in save data
		// before SaveState writes the slots.
		if(t1.techdef.id+1 >= GetMaxTech())
		{
			int id = t1.techdef.id;
			t1.Init();
			t2.Init();
			techMaxLevelCount++;
			God.cashDiamonds.awardCash(25);
			God.ui.hud.ShowDiamondAppear();
			God.userSaveData.techMaxLevelCount = techMaxLevelCount;
			God.SaveData();
			SaveState();
			Tracker.trackItems("golden_key_" + id);
			Logros.Set(Logros.GetGoldenKey);

			God.sound.playSound("tech_super_prize");
		}
		else
		{
			int id = t1.techdef.id;
			// The merged result goes into the drop target t2 and the source t1 is emptied; id was
			// taken before the Init calls, so tracking records the level merged from.
			t2.Init(techs[t2.techdef.id+1], false);
			t1.Init();
			God.sound.playSound("new_tech");
			UpdateBestItem();
			SaveState();
			Tracker.trackItems("merge_item_" + id);

			if (t2.techdef.id == 6)
				Logros.Set(Logros.DiscoverBinoculars);
			else if (t2.techdef.id == 15)
				Logros.Set(Logros.DiscoverTablet);
		}

		God.ui.hud.SetCanBuyTechs();
	}

	public void GiveNewtech(int id)
	{
		// Only the first empty slot is filled; when every slot is full nothing is placed, but the
		// HUD refresh, save and tutorial call still run.
		for(int i = 0; i < techBases.Length; i++)
		{
			if(techBases[i].techdef == null)
			{
				techBases[i].Init(techs[id], true);
				Game.statistics.itemsAcum++;
				if (Game.statistics.getTotalItems() == 25)
					Logros.Set(Logros.Get25Items);
				else if (Game.statistics.getTotalItems() == 100)
					Logros.Set(Logros.Get100Items);
				else if (Game.statistics.getTotalItems() == 500)
					Logros.Set(Logros.Get500Items);
				break;
			}
		}
		God.ui.hud.SetCanBuyTechs();
		God.ui.hud.CheckCanShowTechs();
		SaveState();
		Game.instance.tutorial.OpenTutorialPanel(6);
	}

	public int GetNumItems()
	{
		int cant = 0;
		for(int i = 0; i < techBases.Length; i++)
		{
			if(techBases[i].techdef != null)
				cant++;
		}
		return cant;
	}

	public void UpdateBestItem()
	{
		TechDefinition objBest = null;
		// Finds the highest id among occupied slots; the new-item UI opens only when it exceeds
		// the stored best, which is then saved.
		int objBestId = -1;
		for(int i = 0; i < techBases.Length; i++)
		{
			if(techBases[i].techdef != null)
			{
				if(techBases[i].techdef.id > objBestId)
				{
					objBestId = techBases[i].techdef.id;
					objBest = techBases[i].techdef;
				}
			}
		}
		if(objBest != null)
		{
			bestObjectActive = objBest;
			int prev = God.gameStates.LoadState<int>("Techcontroller-bestObjectActive");
			if(prev < bestObjectActive.id)
			{
				God.ui.OpenUI(God.ui.uiTechNew);
				God.gameStates.SaveState("Techcontroller-bestObjectActive", bestObjectActive.id);
			}
		}
	}

	public void SaveState()
	{
		string cad = string.Empty;
		for(int i = 0; i<techBases.Length; i++)
		{
			// Every slot adds a trailing comma, so slots [0, empty, 3] give "0,,3,", the format
			// Start parses.
			cad += techBases[i].techdef == null ? "," : techBases[i].techdef.id + ",";
		}
		God.userSaveData.TechStates = cad;
		God.SaveData();
	}
		

	public void SaveHasShownHelp()
	{
		Game.instance.techs.hasShownHelp = true;
		God.gameStates.SaveState("tech-help-menu", true);
	}
		
}
