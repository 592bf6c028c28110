using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void FreshSaveOpensTheMenuShowingTheSavedGold()
    {
        Host.Start();
        Host.Wait(1.5f);
        Assert.Equal(520, PlayerPrefs.GetInt("index"));
        Assert.Equal(300f, PlayerPrefs.GetFloat("lifeBoold"));
        Assert.Equal("0", Scene.Text("gold"));
        Assert.True(Scene.Active("everyDayGiftContainer"));
    }
}
