/// <summary>
/// Stop is explicitly 0, so an unset loop mode stops.
/// </summary>
public enum Ferr2D_LoopMode
{
  // Stops playback once playback exits range to avoid exceptions from
  // the game class. Please make sure to reset the index if you intend
  // to call UpdatePlayback again.
  Stop = 0,

  // Sets the overflow out on the opposite end of the path.
  Loop,

  // Ignores the index and gets the next path. 
  Next
}
