// Stand-in for VoxelBusters native plugins (NPBinding, global like its callers expect): the entry point to the device and online services.
using VoxelBusters.NativePlugins;

/// <summary>The plain stand-ins of the native services, one each.</summary>
public static class NPBinding
{
    private static NativeUI _ui;
    private static GameServices _gameServices;
    private static Billing _billing;
    private static Sharing _sharing;
    private static NotificationService _notificationService;

    public static NativeUI UI { get { return _ui ?? (_ui = new NativeUI()); } }
    public static GameServices GameServices { get { return _gameServices ?? (_gameServices = new GameServices()); } }
    public static Billing Billing { get { return _billing ?? (_billing = new Billing()); } }
    public static Sharing Sharing { get { return _sharing ?? (_sharing = new Sharing()); } }
    public static NotificationService NotificationService { get { return _notificationService ?? (_notificationService = new NotificationService()); } }

    /// <summary>
    /// Host/test hook (for EngineHost.Reset): forgets the open dialogs, the signed-in player, the
    /// reported scores, the scheduled notifications and the billing event listeners (a fresh
    /// device).
    /// </summary>
    public static void ResetState()
    {
        _ui = null;
        _gameServices = null;
        _billing = null;
        _sharing = null;
        _notificationService = null;
        Billing.ClearEvents();
    }
}
