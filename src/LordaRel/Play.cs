namespace LordaRel
{
    /// <summary>
    /// Game services of the platform, signed in when a service is given.
    /// </summary>
    public class Play
    {
        private readonly IPlayService _service;

        public Play(IPlayService service)
        {
            _service = service;
            if (_service != null)
            {
                _service.Initialize(this);
                _service.SignIn();
            }
        }

        public bool IsAvailable()
        {
            return _service != null;
        }

        public bool IsSignedIn()
        {
            return _service != null && _service.IsSignedIn();
        }
    }
}
