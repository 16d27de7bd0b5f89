using Xunit;
public class Smoke { [Fact] public void Boots () { Host.Boot (); } }
