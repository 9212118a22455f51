/// <summary>
/// Parameterless void callback types for a video ending, a video becoming ready and a resource
/// update.
/// </summary>
public delegate void VideoEnd();

public delegate void VideoReady();

public delegate void resUpdateCallBack();
