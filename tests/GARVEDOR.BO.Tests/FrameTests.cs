using Xunit;

namespace GARVEDOR.BO.Tests
{
    public class FrameTests
    {
        [Fact]
        public void BatchAnswersOkWithoutSignIn()
        {
            Assert.Equal("ok", new Site().Get("/batch/lectinninmove?batchKey=x"));
        }
    }
}
