using Gt2.Common;

namespace FaFaFa
{
	/// <summary>
	/// The game's session on the platform (game 3213, "IG_FaFaFa"): every command of the game
	/// goes to FaFaFa_Join_Recv.
	/// </summary>
	public class FaFaFaClient : GameClient
	{
		static FaFaFaClient m_Instance = new FaFaFaClient();
		public static FaFaFaClient Instance
		{
			get { return m_Instance; }
		}

		public override void OnCommand(Command cmd)
		{
			FaFaFa_Join_Recv.Instance.OnCommand(cmd);
		}
	}
}
