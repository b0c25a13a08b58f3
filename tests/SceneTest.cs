/*
 * Base class for the scene tests. The constructor builds the UI and marks the network reachable,
 * and Dispose destroys the root objects by name so the next test starts empty. The helpers drive
 * rows through child paths, write cover files and serve one HTTP response. Parallel runs are off
 * for the assembly because the tests share Unity's scene and static state.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test builds the scene as the example does, and destroys it after.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Scene.BuildUI();
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    public void Dispose()
    {
        foreach (string name in new[] { "UIRoot", "MediaPlayerManager", "Cardboard" })
        {
            GameObject obj = GameObject.Find(name);
            if (obj != null)
            {
                // Destroys the object at once rather than at frame end, so Find in the next test
                // cannot see it.
                UnityEngine.Object.DestroyImmediate(obj, true);
            }
        }
    }

    protected static string Cover(string content)
    {
        // Each call writes a new temp file whose text becomes the cover bytes that Bytes reads
        // back.
        string path = Path.GetTempFileName();
        File.WriteAllText(path, content);
        return path;
    }

    protected static string Bytes(Texture texture)
    {
        return Encoding.UTF8.GetString(((Texture2D)texture).bytes);
    }

    protected static void Click(GameObject row, string path)
    {
        // Invokes the onClick listeners directly, with no pointer event.
        row.transform.FindChild(path).GetComponent<Button>().onClick.Invoke();
    }

    protected static string Text(GameObject row, string path)
    {
        return row.transform.FindChild(path).GetComponent<Text>().text;
    }

    protected static bool Shown(GameObject row, string path)
    {
        return row.transform.FindChild(path).gameObject.activeSelf;
    }

    /// <summary>
    /// Serves one request on loopback with the given body.
    /// </summary>
    protected static string Serve(string body)
    {
        // Port 0 lets the system pick a free port, which is read and released before HttpListener
        // takes it.
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        string prefix = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
        free.Stop();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(prefix);
        listener.Start();
        // Runs on another thread and stops the listener after one response, so a second request
        // gets no answer.
        Task.Run(() =>
        {
            HttpListenerContext context = listener.GetContext();
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
            listener.Stop();
        });
        return prefix + "cover.png";
    }
}
