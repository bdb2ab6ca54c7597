/// <summary>
/// Names two share image sizes, Standart as the default and Small.
/// </summary>
public enum ShareImageSize
{
	Standart,
	Small
}
