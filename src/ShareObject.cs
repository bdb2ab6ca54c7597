/// <summary>
/// What a share posts: the action, its picture and the texts filled into the message.
/// </summary>
public class ShareObject
{
    public ShareActionTypes action;
    public string imagePath;
    public DictionaryFixed<string, string> parameters;

    public int CurrentLevelIndex { get; set; }

    public ShareObject(ShareActionTypes action, string imagePath, DictionaryFixed<string, string> parameters)
    {
        this.action = action;
        this.imagePath = imagePath;
        this.parameters = parameters;
    }
}
