// Stand-in for the billing SDK bridge (Payment, PayParameterClass): there is no store here, so
// every purchase answers unpaid. Only a test's own call (IsAnswerPay, internal) makes it answer
// paid.
using UnityEngine;

/// <summary>
/// A purchase's answer.
/// </summary>
public class PayParameterClass {
	/// <summary>
	/// Whether it was paid.
	/// </summary>
	public bool IsPay;
	/// <summary>
	/// The payment item asked for.
	/// </summary>
	public int PayI;
	/// <summary>
	/// The caller's own number, handed back.
	/// </summary>
	public int FunctionI;
}

/// <summary>
/// The billing bridge.
/// </summary>
public class Payment : MonoBehaviour {
	/// <summary>
	/// The instance.
	/// </summary>
	public static Payment Self;
	/// <summary>
	/// Answer paid: set by tests only.
	/// </summary>
	internal bool IsAnswerPay;

	/// <summary>
	/// Sets the instance.
	/// </summary>
	void Awake () {
		Self = this;
	}
	/// <summary>
	/// Asks for payment item payI and calls back at once with the answer.
	/// </summary>
	public void SetBuy (int payI, System.Action<PayParameterClass> payFunction, int functionI) {
		PayParameterClass payParameter = new PayParameterClass ();
		payParameter.IsPay = IsAnswerPay;
		payParameter.PayI = payI;
		payParameter.FunctionI = functionI;
		print ("Payment " + payI + ": " + (IsAnswerPay ? "paid" : "unpaid"));
		payFunction (payParameter);
	}
	/// <summary>
	/// Whether a more-games page is offered: none here.
	/// </summary>
	public bool GetIsMoreGame () {
		return false;
	}
	/// <summary>
	/// Opens the more-games page: there is none to open.
	/// </summary>
	public void SetMoreGame () {
	}
	/// <summary>
	/// Ends the game.
	/// </summary>
	public void ExitGame () {
		Application.Quit ();
	}
}
