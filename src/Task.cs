/*
 * Holds one build task's data, read by the main screen to pick building visuals and endings.
 */
using System.Collections.Generic;

public class Task
{
    public int id;
    public int day;
    public string name;
    public float time;
    public int startConversationId;
    public int finishConversationId;
    public int needStar;
    /// <summary>
    /// Both are 1-based when indexing the main screen's shows and levelUpEvents.
    /// </summary>
    public int buildingId;
    public int taskId;
    public List<int> prepose;
    public List<int> next;
    public int progress = 0;
    public string iconPath;
    /// <summary>
    /// Static, so one value shared by all tasks.
    /// </summary>
    public static int coinNum;
    public static int jewelNum;
    
}
