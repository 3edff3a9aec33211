namespace Game.SpotIt
{
    // The Spot-It frontend: it starts on the picture list.
    public class GuiFrontend : Frontend
    {
        private void Start()
        {
            OpenView(typeof(SelectionScreen));
        }
    }
}
