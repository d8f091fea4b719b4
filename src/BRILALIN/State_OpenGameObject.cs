namespace BRILALIN
{
	/// <summary>The fight's objects that open by name: the enemies.</summary>
	public class State_OpenGameObject
	{
		public enum ObjectName { Dragon, Spider, ThreeEye, Princess }
	}
}
