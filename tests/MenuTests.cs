using UnityEngine;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void FirstStartSavesDefaultsAndLaterStartShowsSavedProgressAndMapLock()
    {
        Load("Menu");
        var game = Find<GameManager>();
        Assert.Equal(("0", "100"), (game.scoretext.text, game.coinstext.text));
        Assert.Equal(100, PlayerPrefs.GetInt("coins"));
        Assert.True(game.LockMapPanel.activeSelf);
        Assert.False(game.lockpannel.interactable);

        PlayerPrefs.SetInt("score", 300);
        PlayerPrefs.SetInt("coins", 42);
        Load("Menu");
        game = Find<GameManager>();
        Assert.Equal(("300", "42"), (game.scoretext.text, game.coinstext.text));
        Assert.False(game.LockMapPanel.activeSelf);
        Assert.True(game.lockpannel.interactable);
    }
}
