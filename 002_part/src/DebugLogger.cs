/*
 * Three instance methods each send one fixed message to Unity's console as an error.
 */
using UnityEngine;
public class DebugLogger
{
    public void test()
    {
        Debug.LogError("test1");
    }
    public void TestStatic()
    {
        Debug.LogError("TestStati1c");

    }
    public void testNormal()
    {
        Debug.LogError("deb normal;");
    }
}
