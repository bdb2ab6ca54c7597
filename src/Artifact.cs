/// <summary>
/// A collected artifact, as handed to ArtifactsConfig.OnCollectCallback.
/// </summary>
public class Artifact
{
}
