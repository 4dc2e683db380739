using DataStream;
using Xunit;

namespace DataStream.Tests
{
    public class Jobs
    {
        [Fact]
        public void Start_OpensTheWindowOnTheSplash()
        {
            using (Player P = new Player(false))
            {
                Assert.Equal(1280, P.Game.GraphicsDevice.PresentationParameters.BackBufferWidth);
                Assert.Equal(720, P.Game.GraphicsDevice.PresentationParameters.BackBufferHeight);
                Assert.Same(P.Get("Screen_Splash"), P.Current);
                int Before = (int)P.Get("Background_BaseY");
                Player.Until(() => (int)P.Get("Background_BaseY") != Before);
            }
        }

        [Fact]
        public void Title_QuitAsksAndYesEndsTheProgram()
        {
            using (Player P = new Player())
            {
                P.Press("Up");
                Assert.Equal(8, P.Get("Screen_Title.Menu_Selection"));
                P.Press("space");
                P.Answer("Quit?", 0);
                Player.Until(() => P.Ended);
            }
        }
    }
}
