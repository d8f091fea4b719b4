/// <summary>
/// The fish game's control manager; of it only the status of a fish (OK2_GameData.m_arrFishInfo)
/// is used here, and none of its fields is read.
/// </summary>
public class ControlManager
{
    public struct sFishStatus
    {
    }
}
