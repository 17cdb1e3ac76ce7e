/*
 * Shows the price of one fixed shop item. Start finds the cost label, price sprite and buy and
 * sell buttons among the direct children by exact name, hides the sell button and draws the cost.
 * ItemCost and ItemID only store values, so ItemCost must be called before Start runs for the
 * price to appear.
 */
using UnityEngine;

//Shop_Items are fixed items show on shop.
public class Shop_Item : MonoBehaviour {
	//Relative Currency spent for this item.
	public int Cost_Gold ;
	public int Cost_Tong ;
	public int Cost_Lilian ;
	public int Cost_Win ;
	private int Pic_ID ;
	//Button function to show sell state or buy state.
	private GameObject Selloff_Btn ;
	private GameObject BuyItem_Btn ;

	//Display paras.
	private UILabel Cost_num ;
	private UISprite Cost_pic ;
	void Start(){
		foreach(Transform child in gameObject.transform){
			if(child.gameObject.name == "Cost_num"){
				Cost_num = child.gameObject.GetComponent<UILabel>();
			}else if(child.gameObject.name == "Item_buy_btn"){
				BuyItem_Btn = child .gameObject;
			}else if(child.gameObject.name == "Item_selloff_btn"){
				Selloff_Btn = child.gameObject ;
			}else if(child.gameObject.name == "Cost"){
				Cost_pic = child.gameObject.GetComponent<UISprite>() ;
			}
		}
		if(Selloff_Btn != null){
			Selloff_Btn.SetActive(false);
		}

		SetCost();
	}

	//Parameter transmission.
	public void ItemCost(int a,int b,int c,int d){
		this.Cost_Tong = a ;
		this.Cost_Gold = b ;
		this.Cost_Lilian = c ;
		this.Cost_Win = d ;
	}

	public void ItemID(int a){
		this.Pic_ID = a ;
	}
	//Update Cost_lable && Cost_sprite
	private void SetCost(){
		if(Cost_Tong != 0){
			Debug.Log(1);
			Cost_pic.spriteName = "coin";
			Cost_num.text = Cost_Tong.ToString() ;
		}if(Cost_Gold != 0){
			Debug.Log(2);

			Cost_pic.spriteName = "gold" ;
			Cost_num.text = Cost_Gold.ToString() ;
		}if(Cost_Lilian != 0){
			Debug.Log(3);

			Cost_pic.spriteName = "lilian" ;
			Cost_num.text = Cost_Lilian.ToString() ;
		}if(Cost_Win != 0){
			Debug.Log(4);

			Cost_pic.spriteName = "yingxiongziliao_gongji" ;
			Cost_num.text = Cost_Win.ToString() ;

		}
	}

	public void Buyitem(){
	}

	private void BuyItemOK(){
		Selloff_Btn.SetActive(true);
		if(BuyItem_Btn != null){
			BuyItem_Btn.SetActive(false);
		}
	}
	//Buy failure .
	private void BuyItemFiled(){
		Debug.LogError("货币不足，购买失败！");
	}
}
