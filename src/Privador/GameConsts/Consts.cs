using UnityEngine;

namespace Privador.GameConsts
{
	/// <summary>
	/// Where the two fighters stand when a round starts, facing each other.
	/// </summary>
	public static class Consts
	{
		public static readonly Vector3 player1BaseLocalPos = new Vector3(-1.5f, 0f, 0f);
		public static readonly Vector3 player2BaseLocalPos = new Vector3(1.5f, 0f, 0f);

		public static readonly Quaternion player1BaseLocalRotation = Quaternion.Euler(0f, 90f, 0f);
		public static readonly Quaternion player2BaseLocalRotation = Quaternion.Euler(0f, -90f, 0f);
	}
}
