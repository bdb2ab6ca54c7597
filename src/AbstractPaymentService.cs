/// <summary>
/// The billing service behind The.paymentService; this game has none.
/// </summary>
public abstract class AbstractPaymentService
{
}
