/*
 * Loads curve control points from the track-bend table and feeds them to CurverControl in a fixed
 * rotation. GameData calls ResetCurverControl as the distance passes multiples of 150, and each
 * call moves to the next of rows 1 to 4.
 */
using UnityEngine;
public class TrackMoveData : NewIData
{
	private static TrackMoveData instance;
	/// <summary>
	/// Holds 0..3 and selects row ranId+1, so rows 1 to 4 are used in turn.
	/// </summary>
	private int ranId;//FarX;FarY;NearX;NearY
	private TrackMoveData ()
	{
			

		InitData ("NewData/TrackMoveData");
	}

	public static TrackMoveData Instance {
		get {
			if (instance == null) {
				instance = new TrackMoveData ();
			}
			return instance;
		}
	}

	public void RefreshData ()
	{
		InitData ("NewData/TrackMoveData");
	}
	public int GetNearX(int Id)
	{
		return int.Parse(GetProperty ("NearX", Id).ToString());
	}
	public int GetNearY(int Id)
	{
		return int.Parse(GetProperty ("NearY", Id).ToString());
	}
	public int GetFarX(int Id)
	{
		return int.Parse(GetProperty ("FarX", Id).ToString());
	}
	public int GetFarY(int Id)
	{
		return int.Parse(GetProperty ("FarY", Id).ToString());
	}
	public Vector4 GetNearVec(int Id){
		return new Vector4 (GetNearX (Id), GetNearY (Id), 0,0);
	}
	public Vector4 GetFarVec(int Id){
		return new Vector4 (GetFarX (Id), GetFarY (Id), 0,0);
	}
	/// <summary>
	/// While CurverControl is already resetting, the call returns early and the rotation does not
	/// advance.
	/// </summary>
	public void ResetCurverControl(){
		if (CurverControl.Instance.inReset) {
			return;
		}
		UnityEngine.Debug.Log ("CurverControl ranId: " + (ranId + 1));
		CurverControl.Instance.deltaId = ranId + 1;

		// Fog is switched off in both branches, and rain stops only when row 1 is applied at a
		// distance of 500 or more.
		if (CurverControl.Instance.deltaId == 1 && MonoSingletonBase<GameData>.Instance.m_RunDistance >=500) {
			WeatherManager.Instance.noiseFog.enabled = false;
			WeatherManager.Instance.rainParticle.Stop ();

		} else {
			WeatherManager.Instance.noiseFog.enabled =false;
		}
		CurverControl.Instance.ResetCurverControl (GetNearVec(ranId+1),GetFarVec(ranId+1));
		// For example, ranId 3 applies row 4 and then wraps to 0.
		ranId=(ranId+1)%4;
	}
}
