/*
 * Counts down to the shop's next refresh on the Lefttime label: Settime derives hours, minutes and
 * seconds from the local clock, and a coroutine ticks them down once a second.
 */
using UnityEngine;
using System.Collections;
using System ;

public class Shop_main : MonoBehaviour {

	System.DateTime now_time ;
	private int Hour;
	private int Min   ;
	private int Sec ;

	private UILabel Lefttime ;

	void OnEnable(){
		Settime();
		StartCoroutine(Reflashtime() );
	}
	void Awake(){
		Lefttime = GameObject.Find("Lefttime").GetComponent<UILabel>() ;
	}

	void Start () {
		Settime();
		
	}

	IEnumerator Reflashtime(){

		while(true){
			Sec -- ;
			if(Sec < 0){
				Sec = 59 ;
				Min-- ;
			}if(Min < 0){
				Min = 59 ;
				Hour -- ;
			}if(Hour == 0 && Min == 0 && Sec == 0){
				Hour =  11 ;
				Min = 60 ;
				Sec = 60 ;
			}
			
			Lefttime.text = "距离自动刷新还有:"+Hour.ToString() + " : " + Min.ToString() + " : " + Sec.ToString();

			yield return new WaitForSeconds(1);

		}
	}


	private void Settime(){
		now_time = System.DateTime .Now ;
		// At 14:30:20 this gives 9, 30 and 40; results of 12 or more are folded into a 12-hour
		// cycle.
		Hour = 23 - now_time.Hour ;
		if(Hour >= 12){
			Hour -= 12 ;
		}
		Min = 60 - now_time.Minute ;
		Sec = 60 - now_time.Second ;
	}

}
