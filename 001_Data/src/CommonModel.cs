using System.Collections.Generic;
using Message;


/// <summary>
/// common模型文件
/// </summary>
public class CommonModel
{

    /// <summary>
    /// Null until something assigns it. It is not created with the model.
    /// </summary>
    public List<StarInfo> stars;         //星图所有的的星球
    public bool IsPassd = false;
}
