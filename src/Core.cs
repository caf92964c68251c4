/*
 * A single cell of the core grid that knows its neighbors, layer and color type, and passes
 * scoring and level flow to its MasterCore. Hit fills the nearest hidden neighbor through
 * SpawnClosestOpen and hands it to the master. CheckNeighbors and TraceNeighbors flood outward
 * through neighbors, setting typeChecked and notFloating so that each cell is visited once. Reset
 * restores visibility and clears the match and dissolve flags.
 */
using UnityEngine;


public class Core : MonoBehaviour {
	public CoreType type;
	public int id;
	public CoreLayerDepth layer;
	public CoreNeighbors coreNeighbors;
	public float coreRadius;
	public Material[] materials;
	public Material[] dissolveMaterials;

	public MasterCore master;
	public bool isCenter;

	public bool connected;
	public bool typeChecked;
	public bool visible = true;

	public GameObject model;
	public GameObject boundaryGlow;

	public void PrimarySetup() {
		coreNeighbors.Initialize();

		if(isCenter) {
			type = CoreType.WHITE;
		}
	}

	public void Randomize(int colors) {
		// The int Random.Range excludes its upper bound, so EASY draws an index from 0 to 2,
		// MEDIUM from 0 to 3 and HARD from 0 to 4, and the master maps that index to a core type.
		int dif = getDifficultyValue(master.level.difficulty);
		type =(CoreType) master.getCoreType(Random.Range(0, dif));

		SetColor(type);
	}

	public static int getDifficultyValue(CoreDifficulty dif){
		if(dif == CoreDifficulty.EASY){
			return 3;
		} else if(dif == CoreDifficulty.MEDIUM){
			return 4;
		} else if(dif == CoreDifficulty.HARD){
			return 5;
		} else {
			// An unrecognised difficulty falls back to the EASY count of 3.
			return 3;
		}
	} 

	/// <summary>
	/// This is a recursive flood fill. A visible, unchecked neighbor of the same type is marked
	/// typeChecked before the recursion, so it is never entered twice and the recursion ends.
	/// Matches are collected in master.hits, and the center cell never spreads the fill further.
	/// </summary>
	public void CheckNeighbors(CoreType type) {
		if(isCenter) {
			return;
		}

		
		foreach(Core c in coreNeighbors.neighbors) {

			if(!c.typeChecked && c.visible) {
				master.affectedHits.Add(this);

				
				if(c.type == type) {
					c.typeChecked = true;
					c.CheckNeighbors(type);
					master.hits.Add(c);
				}
			}
		}
	}
	public void Reset() {
		visible = true;
		connected = false;
		typeChecked = false;
		dissolving = false;
	}

	public void Hide() {
		if(isCenter) {
			return;
		}
		
	  	// The chained assignment turns off the visible flag, the collider and the renderer
	  	// together, so the cell neither draws nor takes hits.
	  	visible = collider.enabled = model.renderer.enabled = false;
		if(layer == CoreLayerDepth.LAYER8){
			boundaryGlow.SetActive(false);
		}
	}
	
	public void Show() {
		// OUTER cells are never shown here. An OUTER cell picked by SpawnClosestOpen stays hidden,
		// and Hit reports it through OuterHit instead.
		if(layer!=CoreLayerDepth.OUTER){
		  visible = collider.enabled = model.renderer.enabled = true;
			if(layer == CoreLayerDepth.LAYER8){
				boundaryGlow.SetActive(true);
			}
	   }
	}

	/// <summary>
	/// The center answers with HitCenter(false) and an UBER round with HitCenter(true). Any other
	/// round fills the closest empty neighbor, and when no neighbor is free the multiplier and the
	/// level are reset.
	/// </summary>
	public void Hit(CoreType type, Vector3 hitPos) {
		if(isCenter) {
			
			master.HitCenter(false);
			
		}  else { 
			
			if(type == CoreType.UBER) {
				master.HitCenter(true);
				MasterAudio.PlaySound("UberBlast Noise");
			} else {
				Core c = SpawnClosestOpen(type, hitPos, false, false);
				if(c!=null) {

					if(c.layer == CoreLayerDepth.OUTER) {
						master.OuterHit();
					} else {
						master.ProcessCore(c);
					}
				} else {
					master.ResetMultiplier();
					master.ResetNewLevel();
				}

			}
		}
	}

	 public void SetColor(CoreType type) {


		// WHITE is never applied, so the center keeps its color. OUTER cells always use material
		// slot 6, and the other layers index materials by the type value.
		if(type != CoreType.WHITE) {
			this.type = type;
			if(layer == CoreLayerDepth.OUTER)
				model.renderer.sharedMaterial = materials[6];
			else 
				model.renderer.sharedMaterial = materials[(int)type];
		}
	}
	
	/// <summary>
	/// Chooses the hidden neighbor nearest to hitPos. Non-OUTER cells always qualify, but OUTER
	/// cells qualify only when fillOuter is false and they are not the center. For an enemy round,
	/// a chosen cell that is still dissolving gives null.
	/// </summary>
	public Core SpawnClosestOpen(CoreType type, Vector3 hitPos, bool fillOuter, bool isEnemy) {
		
		float dis = float.MaxValue;
		Core c = null;
		
		for(int i = 0; i < coreNeighbors.neighbors.Count; i++) {
			
			if(!coreNeighbors.neighbors[i].visible) {
				if(coreNeighbors.neighbors[i].layer != CoreLayerDepth.OUTER || (!fillOuter && !coreNeighbors.neighbors[i].isCenter)) {
					

					
					float distance = Vector3.Distance(hitPos, coreNeighbors.neighbors[i].transform.position);
					
					if(distance < dis) {
						
						c = coreNeighbors.neighbors[i];
						dis = distance;
					}
				}
			}
		}
		
		if(dis != float.MaxValue || c!= null) {
			
			if (isEnemy && c.dissolving){
			  return null;
			}
			
			c.SetColor(type);
			c.Show();
		
			return c;
		}
		
		return null;
	} 

	/// <summary>
	/// Marks as notFloating every visible cell reachable through visible neighbors. The flag is set
	/// before recursing, so cycles in the neighbor graph terminate.
	/// </summary>
	public void TraceNeighbors(){
		
		foreach(Core c in coreNeighbors.neighbors){
			if(c.visible && !c.notFloating) {
				c.notFloating = true;
				c.TraceNeighbors();
			}
		}
	}

	/// <summary>
	/// Turns off collision and visibility but leaves the model drawn. The dissolving flag makes
	/// enemy rounds in SpawnClosestOpen skip this cell.
	/// </summary>
	public void PreDissolve() {
		if(!isCenter){
			collider.enabled = visible = false;
			dissolving = true;
		}
	}

	public bool dissolving;
	public CoreState state;
	public bool notFloating;
	
	public void Dissolve(bool isLast) {
		if(isCenter){
			return;
		}
		
		if(layer == CoreLayerDepth.LAYER8) {
			boundaryGlow.SetActive(false);
		}
		
		// A new dissolver component is added on each call, and both the dissolve and restore
		// materials are chosen by the current type.
		CoreDissolver dis = gameObject.AddComponent<CoreDissolver>();
		dis.dissolveMaterial = dissolveMaterials[(int)type];
		dis.originalMaterial = materials[(int)type];
		dis.dissolveObject = model;
		dis.dissolveSpeed = 0.5f;
		dis.core = this;
		dis.Run();
	}
}
