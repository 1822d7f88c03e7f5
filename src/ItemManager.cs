/*
 * Pools 100 ItemMove objects and spends a gold or crystal amount by activating inactive ones and
 * splitting the amount between them. AllMoney and AllCristal hold the amount still in flight.
 * createItem adds to them unless told not to, each ItemMove subtracts its own value through
 * MoneyDel or CristalDel when it arrives, and any amount left unspawned is subtracted at once.
 * SettingWaitMaterial only adds to the totals, and CreateWaitMaterial later spawns items for the
 * whole stored total without adding it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemManager : MonoBehaviour {

	[SerializeField]GameObject CoinMovePoint;
	[SerializeField]GameObject ItemMovePoint;
	
	private static ItemManager main;
	[SerializeField]private ItemMove itemOriginal;
	private List<ItemMove> items;

	public int AllMoney;
	public int AllCristal;

	const int MAX_ITEM = 100;

	private bool isStop;

	// Use this for initialization
	void Start () {
		items = new List<ItemMove>();
		main = this;

		// Start builds the pool and sets the static instance, so it must run before createItem,
		// isItemAllDelete or getItemsNears are used.
		for(int i=0;i < MAX_ITEM; i++){
			ItemMove item = Instantiate(itemOriginal);
			item.setErase();
			item.transform.parent = this.transform;
			items.Add(item);
		}
	}

	//===========================================================================
	public static ItemManager getInstance(){ return main; }

	//===========================================================================
	public void createItem(Vector3 point ,int val, ItemMove.ITEM_TYPE type, bool notAddAllMoney = false)
    {
        // A zero value spawns nothing and leaves the totals unchanged.
        if (val == 0) return;

        if (!notAddAllMoney)
        {
            switch (type)
            {
                case ItemMove.ITEM_TYPE.GOLD: AllMoney += val; break;
                case ItemMove.ITEM_TYPE.CRISTAL: AllCristal += val; break;
                default: break;
            }
        }

        // loop caps how many gold coins spawn: 3 plus a random extra from getRandomInt(0, 3), plus
        // 4 for values of 10000 or more and another 4 for 50000 or more.
        int loop = 3 + Library.getRandomInt(0, 3);
        if (val >= 10000) loop += 4;
        if (val >= 50000) loop += 4;


        int cnt = 0;
        for (int i = 0; i < MAX_ITEM; i++)
        {
            if (items[i].gameObject.activeSelf == false)
            {
                int item_val = val;

                switch (type)
                {
                    case ItemMove.ITEM_TYPE.GOLD:
                        // These breaks leave the switch, not the loop. Once loop coins have been
                        // made, or at the last pool slot, item_val stays equal to the remaining
                        // val, so that coin carries the whole remainder and val drops to 0.
                        if (i >= MAX_ITEM - 1) break;
                        if (cnt >= loop) break;
                        cnt++;

                        if (val >= 10)
                        {
                            // Each coin takes about half of what remains, shifted by up to a
                            // third. Example: with 900 remaining, the coin gets 450 plus
                            // getRandomInt(-300, 300), roughly 150 to 750. Amounts below 10 go
                            // into a single coin.
                            item_val = val / 2 + Library.getRandomInt(-val / 3, val / 3);
                        }
                        break;
                    case ItemMove.ITEM_TYPE.CRISTAL:
                        // Amounts of 100 or more spawn an item worth 100; smaller remainders spawn
                        // one item per unit. So 250 crystals become 100, 100 and then 50 single
                        // items, as long as free slots last.
                        if (item_val >= MAX_ITEM)
                        {
                            item_val = MAX_ITEM;
                        }
                        else
                        {
                            item_val = 1;
                        }
                        break;
                    default: break;
                }


                items[i].create(point, item_val, type);
                val -= item_val;

                // Stops once the value is spent; if the pool runs out of inactive items first, a
                // remainder is left.
                if (val <= 0) break;
            }
        }

        //===============================================
        if (val >= 0)
        {
            Library.LogNumber("OverMoney" + val, 13);

            switch (type)
            {
                case ItemMove.ITEM_TYPE.GOLD: MoneyDel(val); break;
                case ItemMove.ITEM_TYPE.CRISTAL: CristalDel(val); break;
            }
        }
    }

	//===========================================================================
	public void MoneyDel(int money)
	{
		AllMoney -= money;

	}
	
	//===========================================================================
	public void CristalDel(int cristal)
	{
		AllCristal -= cristal;
	}

	//===========================================================================
	public Vector3 GetCoinMovePoint()
	{
		return CoinMovePoint.transform.localPosition;
	}

	//===========================================================================
	public Vector3 GetCristalMovePoint()
	{
		return ItemMovePoint.transform.localPosition;
	}

	//===========================================================================
	public bool isItemAllDelete()
	{
		// Returns true only when no pooled item is active, meaning every pickup has reached its
		// target and erased itself.
		for(int i = 0;i < items.Count;i++){
			if(items[i].gameObject.activeSelf){
				return false;
			}
		}

		return true;
	}

	//===========================================================================
	public List<ItemMove> getItemsNears(Vector3 point)
	{
		float dis =100;
		List<ItemMove> item = new List<ItemMove>();
		
		for(int i = 0;i < items.Count;i++){
			if(!items[i].gameObject.activeSelf)continue;

			// Distance is measured in 2D against world positions, within a fixed radius of 100
			// units; inactive items are skipped.
			if(Vector2.Distance(point,items[i].transform.position) <= dis){
				item.Add(items[i]);
			}
		}
		
		return item;
	}

    //===========================================================================
    public void SettingWaitMaterial(int val, ItemMove.ITEM_TYPE type)
    {
        switch (type)
        {
            case ItemMove.ITEM_TYPE.GOLD: AllMoney += val; break;
            case ItemMove.ITEM_TYPE.CRISTAL: AllCristal += val; break;
        }
    }

    //===========================================================================
    public void CreateWaitMaterial(ItemMove.ITEM_TYPE type)
    {
        switch (type)
        {
            case ItemMove.ITEM_TYPE.GOLD:
                // notAddAllMoney is true here because SettingWaitMaterial already added this
                // total. The spawned items subtract it back as they arrive, and any unspawned part
                // is subtracted by createItem.
                if (AllMoney >= 1)
                    getInstance().createItem(Vector3.zero, AllMoney, ItemMove.ITEM_TYPE.GOLD, true);
                break;
            case ItemMove.ITEM_TYPE.CRISTAL:
                if (AllCristal >= 1)
                    getInstance().createItem(Vector3.zero, AllCristal, ItemMove.ITEM_TYPE.CRISTAL, true);
                break;
        }
    }
}
