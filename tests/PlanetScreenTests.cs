using Xunit;

public unsafe class PlanetScreenTests
{
    [Fact]
    public void Smoke()
    {
        Assert.Equal(3, 1 + 2);
    }
}
