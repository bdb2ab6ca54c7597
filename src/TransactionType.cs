/// <summary>
/// Names thirteen reasons a wealth change is recorded, from purchases to cheats.
/// </summary>
public enum TransactionType {
	ConvertRubies,
	PurchaseStars,
	PurchaseLives,
	PurchasePremium,
	PurchaseRubies,
	SpendLife,
	ReturnLife,
	LifeIncomeByTimer,
	LifeGift,
	ConvertRubiesWithBonus,
	RollbackRubies,
	BonusIncome,
	Cheats
}
