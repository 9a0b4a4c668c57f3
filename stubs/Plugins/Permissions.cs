// Stand-in for Plugin.Permissions (v6 generic API): the phone grants every permission.
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new Granting();

        sealed class Granting : IPermissions
        {
            /// <summary>
            /// Every permission reports Granted without asking the user; Plugin.Permissions returns
            /// the device's real status.
            /// </summary>
            public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new() =>
                Task.FromResult(PermissionStatus.Granted);

            public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new() =>
                Task.FromResult(PermissionStatus.Granted);
        }
    }

    public class BasePermission { }

    public class CameraPermission : BasePermission { }

    public class LocationPermission : BasePermission { }

    public class StoragePermission : BasePermission { }
}

namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus { Denied, Disabled, Granted, Restricted, Unknown }

    public interface IPermissions
    {
        Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new();
        Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new();
    }
}
