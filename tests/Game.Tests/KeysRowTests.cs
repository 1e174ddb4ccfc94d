using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeysRowTests : EngineTest
{
    [Fact]
    public void KeysRowShowsTheFirstCountKeysOn()
    {
        var row = new GameObject("Keys").AddComponent<KeysRow>();
        var keys = Enumerable.Range(0, 3).Select(i =>
        {
            var key = new GameObject("Key" + i).AddComponent<SwitchableUiImageElement>();
            Set(key, "_image", key.gameObject.AddComponent<Image>());
            Set(key, "_type", SwitchableUiImageElement.SwitchType.Color);
            Set(key, "_enableColor", Color.white);
            Set(key, "_disableColor", Color.black);
            return key;
        }).ToArray();
        Set(row, "_switchableKeysElements", keys);

        // The first two keys light up. With animation the newest one, index 1, grows from zero to
        // full scale within 0.5 s.
        row.SetKeysCount(2, true);

        Assert.Equal(new[] { Color.white, Color.white, Color.black }, keys.Select(k => k.Image.color));
        Assert.Equal(Vector3.zero, keys[1].transform.localScale);
        EngineLoop.RunSeconds(0.5f);
        Assert.Equal(Vector3.one, keys[1].transform.localScale);
        Assert.Equal(Vector3.one, keys[0].transform.localScale);
    }
}
