/*
 * Holds one special item's id, itemLevel and itemPar; only the constructor sets them.
 */
using UnityEngine;

public class Save_SpecialItemStatus {

	public Save_SpecialItemStatus(int id,int level , int par) {
		this.id = id;
		this.itemLevel = level;
		this.itemPar = par;
	}

	public int id{
		get;
		private set;
	}

	public int itemLevel{
		get; 
		private set;
	}

	public int itemPar{
		get;
		private set;
	}
}
