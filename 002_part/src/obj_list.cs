/*
 * Looks up scene objects and sky materials for a stage by its name string. Each of the seven stage
 * names maps to four inspector-assigned members: a root object, a col object, a pip object and a
 * sky material. Each stage Get method switches on the same seven names. Any other name, including
 * null or a different casing, falls to the default case and returns null, so callers must check
 * the result.
 */
using UnityEngine;

[System.Serializable]
public class obj_list : MonoBehaviour {

	/// <summary>
	/// Nothing in this class assigns these fields, so they come from the inspector. An unassigned
	/// slot is returned as null even for a known stage name.
	/// </summary>
	public GameObject	stage_a;
	public GameObject	stage_a_col;
	public GameObject	stage_a_pip;
	public Material		stage_a_sky;
	public GameObject stage_b;
	public GameObject stage_b_col;
	public GameObject stage_b_pip;
	public Material stage_b_sky;
	public GameObject stage_c;
	public GameObject stage_c_col;
	public GameObject stage_c_pip;
	public Material stage_c_sky;
	public GameObject stage_d;
	public GameObject stage_d_col;
	public GameObject stage_d_pip;
	public Material stage_d_sky;
	public GameObject stage_e;
	public GameObject stage_e_col;
	public GameObject stage_e_pip;
	public Material stage_e_sky;
	public GameObject	stage_z;
	public GameObject	stage_z_col;
	public GameObject	stage_z_pip;
	public Material		stage_z_sky;
	public GameObject	stage_zn;
	public GameObject	stage_zn_col;
	public GameObject	stage_zn_pip;
	public Material		stage_zn_sky;

	
	
	// eg.   obj_list.GetPitcherObj("p1")
	public virtual GameObject GetPitcherObj(string objName)
	{
		// Returns null for every name in this class; because it is virtual, a subclass can supply
		// the real lookup.
		return null;		
	}

	// eg.   obj_list.GetCharObj("e1")
	public virtual GameObject GetCharObj(string objName)
	{	
		return null;		
	}

	// eg.   obj_list.GetStagePIP("stage_a")
	public virtual GameObject GetStagePIP(string stageName) {	
		// The match is exact and case-sensitive: "stage_a" returns stage_a_pip, while "Stage_A"
		// returns null.
		switch(stageName) {
		case "stage_a":
			return stage_a_pip;
		case "stage_b":
			return stage_b_pip;
		case "stage_c":
			return stage_c_pip;
		case "stage_d":
			return stage_d_pip;
		case "stage_e":
			return stage_e_pip;
		case "stage_z":
			return stage_z_pip;
		case "stage_zn":
			return stage_zn_pip;
		default:
			return null;
		}
	}
	
	// eg.   obj_list.GetStageObj("stage_a")
	public virtual GameObject GetStageObj(string stageName) {
		switch(stageName) {
		case "stage_a":
			return stage_a;
		case "stage_b":
			return stage_b;
		case "stage_c":
			return stage_c;
		case "stage_d":
			return stage_d;
		case "stage_e":
			return stage_e;
		case "stage_z":
			return stage_z;
		case "stage_zn":
			return stage_zn;
		default:
			return null;
		}
	}
	
	// eg.   obj_list.GetStageCol("stage_a")
	public virtual GameObject GetStageCol(string stageName) {
		switch(stageName) {
		case "stage_a":
			return stage_a_col;
		case "stage_b":
			return stage_b_col;
		case "stage_c":
			return stage_c_col;
		case "stage_d":
			return stage_d_col;
		case "stage_e":
			return stage_e_col;
		case "stage_z":
			return stage_z_col;
		case "stage_zn":
			return stage_zn_col;
		default:
			return null;
		}
	}
	
	// eg.   obj_list.GetStageSky("stage_a")
	public virtual Material GetStageSky(string stageName) {
		// Uses the same seven names as the GameObject getters, so adding a stage means four new
		// fields and a new case in all four switches.
		switch(stageName) {
		case "stage_a":
			return stage_a_sky;
		case "stage_b":
			return stage_b_sky;
		case "stage_c":
			return stage_c_sky;
		case "stage_d":
			return stage_d_sky;
		case "stage_e":
			return stage_e_sky;
		case "stage_z":
			return stage_z_sky;
		case "stage_zn":
			return stage_zn_sky;
		default:
			return null;
		}
	}

	public virtual void Main(){}
}
