/*
 * Draws one player's row in a results list. Assigning ketquaValue copies the name, money, status
 * and score into labels and colours the whole row. The row is gold for the listed winning statuses
 * or any positive typeSam, and grey otherwise. It then redraws the card hand through the TUPhom on
 * goPhom. Assigning null hides the row instead.
 */
using UnityEngine;
using System;
using System.Globalization;
public class KetQua : MonoBehaviour {
	public UILabel lblName;
	public UILabel lblMoney;
	public UILabel lbStatus;
	public UILabel lbScore;
	public GameObject goPhom;
	KetQuaValue _ketquaValue;

	public KetQuaValue ketquaValue
	{
		set { 
			_ketquaValue = value;
			if(_ketquaValue != null)
			{
				lblName.text = ketquaValue.userName;
				lblMoney.text = ketquaValue.money;
				lbStatus.text = ketquaValue.status;
				lbScore.text = ketquaValue.score;

				// The single | evaluates all four comparisons. Status must be non-null, or this
				// line throws.
				if(ketquaValue.status.Equals("Thắng") | ketquaValue.status.Equals("Nhất") | ketquaValue.status.Equals("Ù") | ketquaValue.status.Equals("Ù Đền")){
					lblName.color = new Color32(242,211,0,255);
					lblMoney.color = new Color32(242,211,0,255);
					lbStatus.color = new Color32(242,211,0,255);
					lbScore.color = new Color32(242,211,0,255);

				}else
				{
					lblName.color = new Color32(167,169,172,255);
					lblMoney.color = new Color32(167,169,172,255);
					lbStatus.color = new Color32(167,169,172,255);
					lbScore.color = new Color32(167,169,172,255);
				}

				// A positive typeSam turns the row gold even after the grey branch has run.
				if(ketquaValue.typeSam > 0)
				{
					lblName.color = new Color32(242,211,0,255);
					lblMoney.color = new Color32(242,211,0,255);
					lbStatus.color = new Color32(242,211,0,255);
					lbScore.color = new Color32(242,211,0,255);
				}

				goPhom.GetComponent<TUPhom>().clearTuPhom();
			 	// The old hand is cleared first, so cards from a previous value do not pile up.
			 	goPhom.GetComponent<TUPhom>().addArrCardNumber(ketquaValue.arrCard,new Vector3(0,0,0),false);

			}
			else
			{
				// When the row is hidden, its labels keep whatever text they showed before.
				gameObject.SetActive(false);
			}
		}

		get{
			return _ketquaValue;
		}
	}

	private string convertMoney(string value){
		if(!value.Equals(string.Empty)){
			string tmp = Convert.ToInt64(value).ToString("0,0",CultureInfo.InvariantCulture);
			// "0,0" pads zero to "00", which is trimmed to "0" before the " V" suffix is added.
			if(tmp.Equals("00")){tmp="0";}
			return tmp +" V";
		}else{
			return value;
		}
	}
	void Start(){}
	void Update () {
	
	}
}
