using UnityEngine;

/// <summary>
/// Names two payment systems, Paypal and Xsolla, as enum values.
/// </summary>
public enum DaldeRioPaymentSystem {
	Paypal,
	Xsolla
}
