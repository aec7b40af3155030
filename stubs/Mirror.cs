// Stand-in for Mirror networking and the kcp2k transport, and for UnityEngine's Texture2D and Sprite
// that Mirror's serializers write. Hosting makes server and client active in this process and spawns
// the player; no remote peer exists, so [Command] and [ClientRpc] methods run in place as they do on a
// host. The serializers do real work: every value written is read back.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Mirror
{
    public class SyncVarAttribute : Attribute
    {
    }

    public class CommandAttribute : Attribute
    {
        public bool requiresAuthority = true;
    }

    public class ClientRpcAttribute : Attribute
    {
    }

    public class ServerCallbackAttribute : Attribute
    {
    }

    public static class NetworkServer
    {
        public static bool active { get; internal set; }
    }

    public static class NetworkClient
    {
        public static bool active { get; internal set; }
    }

    public class NetworkIdentity : MonoBehaviour
    {
        internal static readonly Dictionary<uint, NetworkIdentity> spawned = new Dictionary<uint, NetworkIdentity>();
        private static uint nextNetId = 1;

        public uint netId { get; private set; }
        public bool isLocalPlayer { get; internal set; }

        internal void Spawn()
        {
            netId = nextNetId++;
            spawned[netId] = this;
        }
    }

    public class NetworkBehaviour : MonoBehaviour
    {
        public struct NetworkBehaviourSyncVar
        {
            public uint netId;
            public byte componentIndex;
        }

        public NetworkIdentity netIdentity => GetComponent<NetworkIdentity>();
        public bool isServer => NetworkServer.active;
        public bool isLocalPlayer => netIdentity && netIdentity.isLocalPlayer;
    }

    public class NetworkManager : MonoBehaviour
    {
        public static NetworkManager singleton;

        public string networkAddress = "localhost";
        public GameObject playerPrefab;
        private GameObject player;

        private void Awake()
        {
            singleton = this;
        }

        public void StartHost()
        {
            NetworkServer.active = true;
            NetworkClient.active = true;
            foreach (var identity in FindObjectsOfType<NetworkIdentity>()) {
                identity.Spawn();
            }
            if (playerPrefab == null) {
                return;
            }
            player = Instantiate(playerPrefab);
            var playerIdentity = player.GetComponent<NetworkIdentity>();
            playerIdentity.isLocalPlayer = true;
            playerIdentity.Spawn();
            player.SetActive(true);
        }

        public void StartClient()
        {
            NetworkClient.active = true;
        }

        public void StopHost()
        {
            NetworkServer.active = false;
            NetworkClient.active = false;
            NetworkIdentity.spawned.Clear();
            Destroy(player);
        }

        private void OnDestroy()
        {
            StopHost();
        }
    }

    public struct ReadyMessage { }
    public struct NotReadyMessage { }
    public struct AddPlayerMessage { }
    public struct ObjectSpawnStartedMessage { }
    public struct ObjectSpawnFinishedMessage { }
    public enum SceneOperation : byte { Normal, LoadAdditive, UnloadAdditive }

    public struct SceneMessage
    {
        public string sceneName;
        public SceneOperation sceneOperation;
        public bool customHandling;
    }

    public struct CommandMessage
    {
        public uint netId;
        public byte componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct RpcMessage
    {
        public uint netId;
        public byte componentIndex;
        public int functionHash;
        public ArraySegment<byte> payload;
    }

    public struct SpawnMessage
    {
        public uint netId;
        public bool isLocalPlayer;
        public bool isOwner;
        public ulong sceneId;
        public Guid assetId;
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 scale;
        public ArraySegment<byte> payload;
    }

    public struct ChangeOwnerMessage
    {
        public uint netId;
        public bool isOwner;
        public bool isLocalPlayer;
    }

    public struct ObjectDestroyMessage
    {
        public uint netId;
    }

    public struct ObjectHideMessage
    {
        public uint netId;
    }

    public struct EntityStateMessage
    {
        public uint netId;
        public ArraySegment<byte> payload;
    }

    public struct NetworkPingMessage
    {
        public double localTime;
    }

    public struct NetworkPongMessage
    {
        public double localTime;
        public double predictionErrorUnadjusted;
    }

    public class NetworkWriter
    {
        private readonly MemoryStream stream = new MemoryStream();
        internal readonly BinaryWriter binary;

        public NetworkWriter()
        {
            binary = new BinaryWriter(stream);
        }

        public void Write<T>(T value) => WriterCache<T>.write(this, value);
        public byte[] ToArray() => stream.ToArray();
    }

    public class NetworkReader
    {
        internal readonly BinaryReader binary;

        public NetworkReader(byte[] bytes)
        {
            binary = new BinaryReader(new MemoryStream(bytes));
        }

        public T Read<T>() => ReaderCache<T>.read(this);
    }

    public static class WriterCache<T>
    {
        public static Action<NetworkWriter, T> write;
    }

    public static class ReaderCache<T>
    {
        public static Func<NetworkReader, T> read;
    }

    /// <summary>A value that may be missing (a nullable, a string, an array, an object) is written after a bool that says whether it is there.</summary>
    public static class WriteFunctions
    {
        private static void WriteNullable<T>(NetworkWriter writer, T? value, Action<NetworkWriter, T> write) where T : struct
        {
            writer.binary.Write(value.HasValue);
            if (value.HasValue) {
                write(writer, value.Value);
            }
        }

        public static void WriteByte(NetworkWriter writer, byte value) => writer.binary.Write(value);
        public static void WriteByteNullable(NetworkWriter writer, byte? value) => WriteNullable(writer, value, WriteByte);
        public static void WriteSByte(NetworkWriter writer, sbyte value) => writer.binary.Write(value);
        public static void WriteSByteNullable(NetworkWriter writer, sbyte? value) => WriteNullable(writer, value, WriteSByte);
        public static void WriteChar(NetworkWriter writer, char value) => writer.binary.Write((ushort)value);
        public static void WriteCharNullable(NetworkWriter writer, char? value) => WriteNullable(writer, value, WriteChar);
        public static void WriteBool(NetworkWriter writer, bool value) => writer.binary.Write(value);
        public static void WriteBoolNullable(NetworkWriter writer, bool? value) => WriteNullable(writer, value, WriteBool);
        public static void WriteShort(NetworkWriter writer, short value) => writer.binary.Write(value);
        public static void WriteShortNullable(NetworkWriter writer, short? value) => WriteNullable(writer, value, WriteShort);
        public static void WriteUShort(NetworkWriter writer, ushort value) => writer.binary.Write(value);
        public static void WriteUShortNullable(NetworkWriter writer, ushort? value) => WriteNullable(writer, value, WriteUShort);
        public static void WriteInt(NetworkWriter writer, int value) => writer.binary.Write(value);
        public static void WriteIntNullable(NetworkWriter writer, int? value) => WriteNullable(writer, value, WriteInt);
        public static void WriteUInt(NetworkWriter writer, uint value) => writer.binary.Write(value);
        public static void WriteUIntNullable(NetworkWriter writer, uint? value) => WriteNullable(writer, value, WriteUInt);
        public static void WriteLong(NetworkWriter writer, long value) => writer.binary.Write(value);
        public static void WriteLongNullable(NetworkWriter writer, long? value) => WriteNullable(writer, value, WriteLong);
        public static void WriteULong(NetworkWriter writer, ulong value) => writer.binary.Write(value);
        public static void WriteULongNullable(NetworkWriter writer, ulong? value) => WriteNullable(writer, value, WriteULong);
        public static void WriteFloat(NetworkWriter writer, float value) => writer.binary.Write(value);
        public static void WriteFloatNullable(NetworkWriter writer, float? value) => WriteNullable(writer, value, WriteFloat);
        public static void WriteDouble(NetworkWriter writer, double value) => writer.binary.Write(value);
        public static void WriteDoubleNullable(NetworkWriter writer, double? value) => WriteNullable(writer, value, WriteDouble);
        public static void WriteDecimal(NetworkWriter writer, decimal value) => writer.binary.Write(value);
        public static void WriteDecimalNullable(NetworkWriter writer, decimal? value) => WriteNullable(writer, value, WriteDecimal);

        public static void WriteString(NetworkWriter writer, string value)
        {
            writer.binary.Write(value != null);
            if (value != null) {
                writer.binary.Write(value);
            }
        }

        public static void WriteBytesAndSizeSegment(NetworkWriter writer, ArraySegment<byte> value)
        {
            writer.binary.Write(value.Array != null);
            if (value.Array != null) {
                writer.binary.Write(value.Count);
                writer.binary.Write(value.Array, value.Offset, value.Count);
            }
        }

        public static void WriteBytesAndSize(NetworkWriter writer, byte[] value) =>
            WriteBytesAndSizeSegment(writer, value == null ? default : new ArraySegment<byte>(value));

        public static void WriteVector2(NetworkWriter writer, Vector2 value) => WriteFloats(writer, value.x, value.y);
        public static void WriteVector2Nullable(NetworkWriter writer, Vector2? value) => WriteNullable(writer, value, WriteVector2);
        public static void WriteVector3(NetworkWriter writer, Vector3 value) => WriteFloats(writer, value.x, value.y, value.z);
        public static void WriteVector3Nullable(NetworkWriter writer, Vector3? value) => WriteNullable(writer, value, WriteVector3);
        public static void WriteVector4(NetworkWriter writer, Vector4 value) => WriteFloats(writer, value.x, value.y, value.z, value.w);
        public static void WriteVector4Nullable(NetworkWriter writer, Vector4? value) => WriteNullable(writer, value, WriteVector4);

        public static void WriteVector2Int(NetworkWriter writer, Vector2Int value)
        {
            WriteInt(writer, value.x);
            WriteInt(writer, value.y);
        }

        public static void WriteVector2IntNullable(NetworkWriter writer, Vector2Int? value) => WriteNullable(writer, value, WriteVector2Int);

        public static void WriteVector3Int(NetworkWriter writer, Vector3Int value)
        {
            WriteInt(writer, value.x);
            WriteInt(writer, value.y);
            WriteInt(writer, value.z);
        }

        public static void WriteVector3IntNullable(NetworkWriter writer, Vector3Int? value) => WriteNullable(writer, value, WriteVector3Int);
        public static void WriteColor(NetworkWriter writer, Color value) => WriteFloats(writer, value.r, value.g, value.b, value.a);
        public static void WriteColorNullable(NetworkWriter writer, Color? value) => WriteNullable(writer, value, WriteColor);
        public static void WriteColor32(NetworkWriter writer, Color32 value) => writer.binary.Write(new[] { value.r, value.g, value.b, value.a });
        public static void WriteColor32Nullable(NetworkWriter writer, Color32? value) => WriteNullable(writer, value, WriteColor32);
        public static void WriteQuaternion(NetworkWriter writer, Quaternion value) => WriteFloats(writer, value.x, value.y, value.z, value.w);
        public static void WriteQuaternionNullable(NetworkWriter writer, Quaternion? value) => WriteNullable(writer, value, WriteQuaternion);
        public static void WriteRect(NetworkWriter writer, Rect value) => WriteFloats(writer, value.x, value.y, value.width, value.height);
        public static void WriteRectNullable(NetworkWriter writer, Rect? value) => WriteNullable(writer, value, WriteRect);

        public static void WritePlane(NetworkWriter writer, Plane value)
        {
            WriteVector3(writer, value.normal);
            WriteFloat(writer, value.distance);
        }

        public static void WritePlaneNullable(NetworkWriter writer, Plane? value) => WriteNullable(writer, value, WritePlane);

        public static void WriteRay(NetworkWriter writer, Ray value)
        {
            WriteVector3(writer, value.origin);
            WriteVector3(writer, value.direction);
        }

        public static void WriteRayNullable(NetworkWriter writer, Ray? value) => WriteNullable(writer, value, WriteRay);

        public static void WriteMatrix4x4(NetworkWriter writer, Matrix4x4 m) => WriteFloats(writer,
            m.m00, m.m10, m.m20, m.m30, m.m01, m.m11, m.m21, m.m31, m.m02, m.m12, m.m22, m.m32, m.m03, m.m13, m.m23, m.m33);

        public static void WriteMatrix4x4Nullable(NetworkWriter writer, Matrix4x4? value) => WriteNullable(writer, value, WriteMatrix4x4);
        public static void WriteGuid(NetworkWriter writer, Guid value) => writer.binary.Write(value.ToByteArray());
        public static void WriteGuidNullable(NetworkWriter writer, Guid? value) => WriteNullable(writer, value, WriteGuid);

        /// <summary>An object travels as its netId; 0 stands for none.</summary>
        public static void WriteNetworkIdentity(NetworkWriter writer, NetworkIdentity value) => WriteUInt(writer, value ? value.netId : 0);

        public static void WriteNetworkBehaviour(NetworkWriter writer, NetworkBehaviour value)
        {
            WriteNetworkIdentity(writer, value ? value.netIdentity : null);
            if (value) {
                WriteByte(writer, (byte)Array.IndexOf(value.GetComponents<NetworkBehaviour>(), value));
            }
        }

        public static void WriteTransform(NetworkWriter writer, Transform value) => WriteNetworkIdentity(writer, value ? value.GetComponent<NetworkIdentity>() : null);
        public static void WriteGameObject(NetworkWriter writer, GameObject value) => WriteNetworkIdentity(writer, value ? value.GetComponent<NetworkIdentity>() : null);
        public static void WriteUri(NetworkWriter writer, Uri value) => WriteString(writer, value?.ToString());

        public static void WriteTexture2D(NetworkWriter writer, Texture2D value)
        {
            WriteBool(writer, value);
            if (value) {
                WriteInt(writer, value.width);
                WriteInt(writer, value.height);
            }
        }

        public static void WriteSprite(NetworkWriter writer, Sprite value)
        {
            WriteBool(writer, value);
            if (value) {
                WriteTexture2D(writer, value.texture);
                WriteRect(writer, value.rect);
                WriteVector2(writer, value.pivot);
            }
        }

        private static void WriteFloats(NetworkWriter writer, params float[] values)
        {
            foreach (var value in values) {
                WriteFloat(writer, value);
            }
        }
    }

    public static class ReadFunctions
    {
        private static T? ReadNullable<T>(NetworkReader reader, Func<NetworkReader, T> read) where T : struct => ReadBool(reader) ? read(reader) : (T?)null;

        public static byte ReadByte(NetworkReader reader) => reader.binary.ReadByte();
        public static byte? ReadByteNullable(NetworkReader reader) => ReadNullable(reader, ReadByte);
        public static sbyte ReadSByte(NetworkReader reader) => reader.binary.ReadSByte();
        public static sbyte? ReadSByteNullable(NetworkReader reader) => ReadNullable(reader, ReadSByte);
        public static char ReadChar(NetworkReader reader) => (char)reader.binary.ReadUInt16();
        public static char? ReadCharNullable(NetworkReader reader) => ReadNullable(reader, ReadChar);
        public static bool ReadBool(NetworkReader reader) => reader.binary.ReadBoolean();
        public static bool? ReadBoolNullable(NetworkReader reader) => ReadNullable(reader, ReadBool);
        public static short ReadShort(NetworkReader reader) => reader.binary.ReadInt16();
        public static short? ReadShortNullable(NetworkReader reader) => ReadNullable(reader, ReadShort);
        public static ushort ReadUShort(NetworkReader reader) => reader.binary.ReadUInt16();
        public static ushort? ReadUShortNullable(NetworkReader reader) => ReadNullable(reader, ReadUShort);
        public static int ReadInt(NetworkReader reader) => reader.binary.ReadInt32();
        public static int? ReadIntNullable(NetworkReader reader) => ReadNullable(reader, ReadInt);
        public static uint ReadUInt(NetworkReader reader) => reader.binary.ReadUInt32();
        public static uint? ReadUIntNullable(NetworkReader reader) => ReadNullable(reader, ReadUInt);
        public static long ReadLong(NetworkReader reader) => reader.binary.ReadInt64();
        public static long? ReadLongNullable(NetworkReader reader) => ReadNullable(reader, ReadLong);
        public static ulong ReadULong(NetworkReader reader) => reader.binary.ReadUInt64();
        public static ulong? ReadULongNullable(NetworkReader reader) => ReadNullable(reader, ReadULong);
        public static float ReadFloat(NetworkReader reader) => reader.binary.ReadSingle();
        public static float? ReadFloatNullable(NetworkReader reader) => ReadNullable(reader, ReadFloat);
        public static double ReadDouble(NetworkReader reader) => reader.binary.ReadDouble();
        public static double? ReadDoubleNullable(NetworkReader reader) => ReadNullable(reader, ReadDouble);
        public static decimal ReadDecimal(NetworkReader reader) => reader.binary.ReadDecimal();
        public static decimal? ReadDecimalNullable(NetworkReader reader) => ReadNullable(reader, ReadDecimal);
        public static string ReadString(NetworkReader reader) => ReadBool(reader) ? reader.binary.ReadString() : null;

        public static ArraySegment<byte> ReadBytesAndSizeSegment(NetworkReader reader) =>
            ReadBool(reader) ? new ArraySegment<byte>(reader.binary.ReadBytes(ReadInt(reader))) : default;

        public static byte[] ReadBytesAndSize(NetworkReader reader) => ReadBytesAndSizeSegment(reader).Array;
        public static Vector2 ReadVector2(NetworkReader reader) => new Vector2(ReadFloat(reader), ReadFloat(reader));
        public static Vector2? ReadVector2Nullable(NetworkReader reader) => ReadNullable(reader, ReadVector2);
        public static Vector3 ReadVector3(NetworkReader reader) => new Vector3(ReadFloat(reader), ReadFloat(reader), ReadFloat(reader));
        public static Vector3? ReadVector3Nullable(NetworkReader reader) => ReadNullable(reader, ReadVector3);
        public static Vector4 ReadVector4(NetworkReader reader) => new Vector4 { x = ReadFloat(reader), y = ReadFloat(reader), z = ReadFloat(reader), w = ReadFloat(reader) };
        public static Vector4? ReadVector4Nullable(NetworkReader reader) => ReadNullable(reader, ReadVector4);
        public static Vector2Int ReadVector2Int(NetworkReader reader) => new Vector2Int { x = ReadInt(reader), y = ReadInt(reader) };
        public static Vector2Int? ReadVector2IntNullable(NetworkReader reader) => ReadNullable(reader, ReadVector2Int);
        public static Vector3Int ReadVector3Int(NetworkReader reader) => new Vector3Int { x = ReadInt(reader), y = ReadInt(reader), z = ReadInt(reader) };
        public static Vector3Int? ReadVector3IntNullable(NetworkReader reader) => ReadNullable(reader, ReadVector3Int);
        public static Color ReadColor(NetworkReader reader) => new Color { r = ReadFloat(reader), g = ReadFloat(reader), b = ReadFloat(reader), a = ReadFloat(reader) };
        public static Color? ReadColorNullable(NetworkReader reader) => ReadNullable(reader, ReadColor);
        public static Color32 ReadColor32(NetworkReader reader) => new Color32 { r = ReadByte(reader), g = ReadByte(reader), b = ReadByte(reader), a = ReadByte(reader) };
        public static Color32? ReadColor32Nullable(NetworkReader reader) => ReadNullable(reader, ReadColor32);
        public static Quaternion ReadQuaternion(NetworkReader reader) => new Quaternion { x = ReadFloat(reader), y = ReadFloat(reader), z = ReadFloat(reader), w = ReadFloat(reader) };
        public static Quaternion? ReadQuaternionNullable(NetworkReader reader) => ReadNullable(reader, ReadQuaternion);
        public static Rect ReadRect(NetworkReader reader) => new Rect { x = ReadFloat(reader), y = ReadFloat(reader), width = ReadFloat(reader), height = ReadFloat(reader) };
        public static Rect? ReadRectNullable(NetworkReader reader) => ReadNullable(reader, ReadRect);
        public static Plane ReadPlane(NetworkReader reader) => new Plane { normal = ReadVector3(reader), distance = ReadFloat(reader) };
        public static Plane? ReadPlaneNullable(NetworkReader reader) => ReadNullable(reader, ReadPlane);
        public static Ray ReadRay(NetworkReader reader) => new Ray { origin = ReadVector3(reader), direction = ReadVector3(reader) };
        public static Ray? ReadRayNullable(NetworkReader reader) => ReadNullable(reader, ReadRay);

        public static Matrix4x4 ReadMatrix4x4(NetworkReader reader) => new Matrix4x4 {
            m00 = ReadFloat(reader), m10 = ReadFloat(reader), m20 = ReadFloat(reader), m30 = ReadFloat(reader),
            m01 = ReadFloat(reader), m11 = ReadFloat(reader), m21 = ReadFloat(reader), m31 = ReadFloat(reader),
            m02 = ReadFloat(reader), m12 = ReadFloat(reader), m22 = ReadFloat(reader), m32 = ReadFloat(reader),
            m03 = ReadFloat(reader), m13 = ReadFloat(reader), m23 = ReadFloat(reader), m33 = ReadFloat(reader)
        };

        public static Matrix4x4? ReadMatrix4x4Nullable(NetworkReader reader) => ReadNullable(reader, ReadMatrix4x4);
        public static Guid ReadGuid(NetworkReader reader) => new Guid(reader.binary.ReadBytes(16));
        public static Guid? ReadGuidNullable(NetworkReader reader) => ReadNullable(reader, ReadGuid);

        public static NetworkIdentity ReadNetworkIdentity(NetworkReader reader) =>
            NetworkIdentity.spawned.TryGetValue(ReadUInt(reader), out var identity) ? identity : null;

        public static NetworkBehaviour ReadNetworkBehaviour(NetworkReader reader)
        {
            var syncVar = ReadNetworkBehaviourSyncVar(reader);
            return NetworkIdentity.spawned.TryGetValue(syncVar.netId, out var identity)
                ? identity.GetComponents<NetworkBehaviour>()[syncVar.componentIndex]
                : null;
        }

        public static NetworkBehaviour.NetworkBehaviourSyncVar ReadNetworkBehaviourSyncVar(NetworkReader reader)
        {
            var netId = ReadUInt(reader);
            return new NetworkBehaviour.NetworkBehaviourSyncVar { netId = netId, componentIndex = netId != 0 ? ReadByte(reader) : (byte)0 };
        }

        public static Transform ReadTransform(NetworkReader reader) => ReadNetworkIdentity(reader)?.transform;
        public static GameObject ReadGameObject(NetworkReader reader) => ReadNetworkIdentity(reader)?.gameObject;

        public static Uri ReadUri(NetworkReader reader)
        {
            var uri = ReadString(reader);
            return uri == null ? null : new Uri(uri);
        }

        public static Texture2D ReadTexture2D(NetworkReader reader) => ReadBool(reader) ? new Texture2D(ReadInt(reader), ReadInt(reader)) : null;

        public static Sprite ReadSprite(NetworkReader reader) =>
            ReadBool(reader) ? Sprite.Create(ReadTexture2D(reader), ReadRect(reader), ReadVector2(reader)) : null;
    }
}

namespace kcp2k
{
    public class KcpTransport : MonoBehaviour
    {
        public ushort Port = 7777;
    }
}

namespace UnityEngine
{
    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect, pivot = pivot };
    }
}
