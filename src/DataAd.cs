/// <summary>
/// Ad kinds and refresh rates. Each RefreshRate value equals its frames per second, which ScratchIt
/// turns into an update interval.
/// </summary>
public enum en_adsType
{
	  video_diamond    	=0
	, video_scratchCard	=1
	, video_gold		=2
}

public enum RefreshRate {
   _10_FPS=10, 
   _20_FPS=20,
   _30_FPS=30,
   _40_FPS=40,
   _50_FPS=50,
   _60_FPS=60};
