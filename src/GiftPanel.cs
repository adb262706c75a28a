/*
 * Sells a gift pack through Payment, with PayGift as the callback. On a successful payment it
 * unlocks and equips gun slot 8, adds 15000 coins and 10 shields, and saves. It also hides both
 * gift buttons and closes the panel. If the payment fails, nothing changes and the panel stays
 * open.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 豪礼大放送界面。
/// </summary>
public class GiftPanel : MonoBehaviour {
	/// <summary>
	/// 购买Btn。
	/// </summary>
	public Button BuyBtn;
	/// <summary>
	/// 返回Btn。
	/// </summary>
	public Button ReturnBtn;

	void Start () {
		BuyBtn.onClick.AddListener (SetBuy);
		ReturnBtn.onClick.AddListener (SetReturn);
	}
	/// <summary>
	/// 设置购买。
	/// </summary>
	void SetBuy () {
		Payment.Self.SetBuy (14, PayGift, 0);
	}
	/// <summary>
	/// 设置返回。
	/// </summary>
	void SetReturn () {
		gameObject.SetActive (false);
	}
	/// <summary>
	/// 支付豪礼大放送。
	/// </summary>
	/// <param name="payFunctionParameter">Pay parameter.</param>
	void PayGift (PayParameterClass payFunctionParameter) {
		if (payFunctionParameter.IsPay) {
			DataManager.Self.SaveIsGainGuns [8] = true;
			DataManager.Self.SaveEquipGunI = 8;
			// The bag panel is refreshed only while it is open, so its equip display reflects the
			// new gun.
			if (UIManager.Self.BagPanelScript.gameObject.activeSelf) {
				UIManager.Self.BagPanelScript.SetEquipGun (8);
				UIManager.Self.BagPanelScript.SetUiButton ();
			}

			DataManager.Self.SaveCoin += 15000;
			DataManager.Self.SaveShieldNum += 10;
			DataManager.Self.SetSaveData ();
			UIManager.Self.SelectCapterPanelScript.GiftBtn.gameObject.SetActive (false);
			UIManager.Self.BagPanelScript.GiftBtn.gameObject.SetActive (false);

			gameObject.SetActive (false);
		}
	}
}
