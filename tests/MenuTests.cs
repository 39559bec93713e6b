using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
   [Fact]
   public void GraphicsPresetSetsQualityAndDefaults()
   {
      Play.Scene(0);
      Play.Frames(1);
      Play.Press("High");
      Assert.Equal(QualityLevel.Beautiful, QualitySettings.currentLevel);
      Assert.Equal(4, PlayerPrefs.GetInt("Grafika:"));
      Assert.Equal(0.75f, PlayerPrefs.GetFloat("Valueres:"));
      Assert.Equal(0.8f, Play.Get<Menu>("Canvas").far.value);
      Assert.Equal("80", Play.Get<Text>("DistanceText").text);
      Assert.Empty(Engine.Exceptions);
   }
}
