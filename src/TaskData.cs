/*
 * Reads the task table through NewIData, one row per task id. GetTaskData builds a whole Task from
 * a row, and the other getters parse single columns. Every numeric column goes through int.Parse,
 * so a blank or non-numeric cell throws, except the two conversation ids.
 */
using System.Collections.Generic;
public class TaskData : NewIData
{
	private static TaskData instance;
	private TaskData ()
	{
		InitData ("NewData/TaskData");
	}

	public static TaskData Instance {
		get {
			if (instance == null) {
				instance = new TaskData ();
			}
			return instance;
		}
	}
//id,day,name,time,startConversationId,finishConversationId,needStar,buildingId,taskId,prepose.next,progress
	public Task GetTaskData(int id){
		// The id passed in is stored as the task id, not read from the Id column.
		Task task = new Task ();
		task.id = id;
		task.day = int.Parse(GetProperty ("Day", id));
		task.name = GetProperty ("Name", id);
		task.time = int.Parse (GetProperty ("Time", id));
		string startConversation = GetProperty ("StartConversationId", id).ToString ();
		// A blank conversation cell becomes -1, which stands for no conversation, instead of
		// failing to parse.
		task.startConversationId = string.IsNullOrEmpty (startConversation)? -1 : int.Parse(startConversation);
		string finishConversation = GetProperty ("FinishConversationId", id).ToString ();
		task.finishConversationId =string.IsNullOrEmpty (finishConversation)? -1 : int.Parse(finishConversation);
		task.needStar = int.Parse(GetProperty ("NeedStar", id));
        task.needStar = 0;
		task.buildingId = int.Parse(GetProperty ("BuildingId", id));
		task.taskId = int.Parse(GetProperty ("TaskId", id));
		// Prepose and Next are semicolon-separated lists of task ids, parsed to ints.
		task.prepose = ConvertTool.StringToAnyTypeList<int> (GetProperty ("Prepose",id),';');
		task.next = ConvertTool.StringToAnyTypeList<int> (GetProperty ("Next", id), ';');
		task.progress = int.Parse (GetProperty ("DayProgress", id));
		return task;

	}
	public int GetTaskId(int id)
	{
		return int.Parse(GetProperty ("Id", id));
	}

	public int GetTaskBuildingId(int id)
	{
		return int.Parse(GetProperty ("BuildingId", id));
	}

	public int GetTaskTaskId(int id)
	{
		return int.Parse(GetProperty ("TaskId", id));
	}

	public List<int> GetTaskPrepose(int id)
	{
		return ConvertTool.StringToAnyTypeList<int>(GetProperty("Prepose",id),';');
	}

	public int GetTaskTime(int id)
	{
		return int.Parse(GetProperty ("Time", id));
	}

	public int GetTaskProgress(int id)
	{
		return int.Parse(GetProperty ("DayProgress", id));
	}

	/// <summary>
	/// Reads the Day column and parses it as an int.
	/// </summary>
	public int GetBuildId(int id)
	{
		return int.Parse(GetProperty ("Day", id).ToString());
	}

	public string GetIconPath (int Id)
	{
		return GetProperty ("IconPath", Id).ToString ();
	}
	
	public string GetName (int Id)
	{
		return GetProperty ("Name", Id).ToString ();
	}
	
	public int GetCoinNum (int Id)
	{
		return int.Parse (GetProperty ("CostCoinNum", Id));
	}
	
	public int GetJewelNum (int Id)
	{
		return int.Parse (GetProperty ("CostJewelNum", Id));
	}

}
