using UnityEngine;
using System.ComponentModel;

/// <summary>
/// Fornece a lista de itens que podem ser usados dentro do jogo.
/// </summary>
public class ItensProvider {

	/// <summary>
	/// Lista de itens que ser?? usada dentro do jogo.
	/// </summary>
	public enum Itens{
		[Description("JetPack")]		
		JET_PATK,
		[Description("Bomb")]
		BOMB,
		[Description("Wall")]
		WALL,
		[Description("Invencible")]
		INVENCIBLE
	}

	/// <summary>
	/// Returns the Description attribute text, e.g. JET_PATK gives "JetPack".
	/// </summary>
	public static string getItemName(Itens value)
	{
		return DescriptionUtil.getDescription(value);
	}

}
