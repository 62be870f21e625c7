/// <summary>
/// A currency header that adds nothing to UIHeader and behaves like it.
/// </summary>
public class UICurrencyHeader : UIHeader
{
	
}
