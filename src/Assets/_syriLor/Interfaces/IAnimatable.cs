namespace Assets._syriLor.Interfaces
{
    /// <summary>
    /// Something that animates in when told, like a panel or an offer flying in.
    /// </summary>
    public interface IAnimatable
    {
        void StartAnimation();
    }
}
