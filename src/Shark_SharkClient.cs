using Gt2.Common;

namespace Shark
{
	/// <summary>
	/// The table's client on the platform (game 3703): the server's commands go on to Shark_Join_Recv.
	/// </summary>
	public class SharkClient : GameClient
	{
		private static readonly SharkClient m_Instance = new SharkClient();

		public static SharkClient Instance
		{
			get { return m_Instance; }
		}

		public override void OnCommand(Command cmd)
		{
			Shark_Join_Recv.Instance.OnCommand(cmd);
		}
	}
}
