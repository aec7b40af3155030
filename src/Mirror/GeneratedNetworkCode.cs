/*
 * Serializes Mirror's built-in network messages field by field, and before the first scene loads
 * it registers readers and writers for primitives, Unity types and these messages into the generic
 * ReaderCache and WriterCache tables. Each Write method pushes its fields through WriteFunctions
 * in a fixed order, and the matching Read method pulls them back through ReadFunctions in that
 * same order, so both sides of a pair must change together. Messages with no fields write nothing
 * and read back as default. InitReadWriters is the one place that links each type to its
 * delegates.
 */
using System;
using UnityEngine;
namespace Mirror
{
    /// <summary>
    /// A static holder for the Read and Write pairs; it keeps no state of its own, because the
    /// delegates live in the caches it fills.
    /// </summary>
    public static class GeneratedNetworkCode
    {

        // Mirror.ReadyMessage
        public static ReadyMessage ReadReadyMessage(NetworkReader reader)
        {
            // ReadyMessage has no fields, so nothing is taken from the reader and the default
            // value is returned; the empty writer below keeps both sides in step.
            return default(ReadyMessage);
        }
        /// <summary>
        /// This method is empty because the message has no fields; any bytes written here would
        /// also have to be read back in ReadReadyMessage.
        /// </summary>
        public static void WriteReadyMessage(NetworkWriter writer, ReadyMessage value)
        {
        }

        // Mirror.NotReadyMessage
        public static NotReadyMessage ReadNotReadyMessage(NetworkReader reader)
        {
            // This follows the same empty pattern as ReadyMessage: it consumes no bytes and
            // returns the default value.
            return default(NotReadyMessage);
        }
        /// <summary>
        /// Writes nothing, to mirror the empty read above.
        /// </summary>
        public static void WriteNotReadyMessage(NetworkWriter writer, NotReadyMessage value)
        {
        }

        // Mirror.AddPlayerMessage
        public static AddPlayerMessage ReadAddPlayerMessage(NetworkReader reader)
        {
            // AddPlayerMessage is treated as having no fields here as well, so reading it leaves
            // the reader untouched.
            return default(AddPlayerMessage);
        }
        /// <summary>
        /// This is empty to match ReadAddPlayerMessage; a field added here needs its read added
        /// there in the same slot.
        /// </summary>
        public static void WriteAddPlayerMessage(NetworkWriter writer, AddPlayerMessage value)
        {
        }

        // Mirror.SceneMessage
        public static SceneMessage ReadSceneMessage(NetworkReader reader)
        {
            // C# evaluates object initializer members from top to bottom, so the reads happen in
            // the order WriteSceneMessage writes them: the scene name string, one operation byte,
            // then the customHandling flag.
            return new SceneMessage
            {
                sceneName = ReadFunctions.ReadString(reader),
                sceneOperation = GeneratedNetworkCode.ReadSceneOperation(reader),
                customHandling = ReadFunctions.ReadBool(reader)
            };
        }

        // Mirror.SceneOperation
        public static SceneOperation ReadSceneOperation(NetworkReader reader)
        {
            // The operation travels as a single byte and is cast back to the enum; a C# enum cast
            // does not check that the byte names a defined SceneOperation member.
            return (SceneOperation)ReadFunctions.ReadByte(reader);
        }

        /// <summary>
        /// The order here is the wire order that ReadSceneMessage relies on; if these three calls
        /// are reordered without the same change there, each field from the first moved one onward
        /// is read as the wrong type.
        /// </summary>
        public static void WriteSceneMessage(NetworkWriter writer, SceneMessage value)
        {
            WriteFunctions.WriteString(writer, value.sceneName);
            // This goes through WriteSceneOperation so the enum is stored in the same one-byte
            // form that ReadSceneOperation expects.
            GeneratedNetworkCode.WriteSceneOperation(writer, value.sceneOperation);
            WriteFunctions.WriteBool(writer, value.customHandling);
        }

        // Mirror.SceneOperation
        public static void WriteSceneOperation(NetworkWriter writer, SceneOperation value)
        {
            // This is an explicit cast to byte; in an unchecked context only the low 8 bits of the
            // enum value remain, so only values from 0 to 255 round-trip.
            WriteFunctions.WriteByte(writer, (byte)value);
        }

        // Mirror.CommandMessage
        public static CommandMessage ReadCommandMessage(NetworkReader reader)
        {
            // Reads netId, componentIndex, functionHash and payload in that order, with the
            // payload segment last after the three header fields; functionHash is a signed int,
            // which pairs with WriteInt on the writer side.
            return new CommandMessage
            {
                netId = ReadFunctions.ReadUInt(reader),
                componentIndex = ReadFunctions.ReadByte(reader),
                functionHash = ReadFunctions.ReadInt(reader),
                payload = ReadFunctions.ReadBytesAndSizeSegment(reader)
            };
        }

        /// <summary>
        /// The field order must match ReadCommandMessage exactly; componentIndex goes out as a
        /// single byte, so it can only hold values from 0 to 255.
        /// </summary>
        public static void WriteCommandMessage(NetworkWriter writer, CommandMessage value)
        {
            // netId comes first, as it does in every message in this class that carries one.
            WriteFunctions.WriteUInt(writer, value.netId);
            WriteFunctions.WriteByte(writer, value.componentIndex);
            WriteFunctions.WriteInt(writer, value.functionHash);
            // Written with the same segment writer that the ArraySegment<byte> cache entry uses,
            // so the payload comes back through ReadBytesAndSizeSegment.
            WriteFunctions.WriteBytesAndSizeSegment(writer, value.payload);
        }

        // Mirror.RpcMessage
        public static RpcMessage ReadRpcMessage(NetworkReader reader)
        {
            // RpcMessage uses the same four-field layout as CommandMessage, but it keeps its own
            // methods and cache entries, so the two layouts can change separately.
            return new RpcMessage
            {
                netId = ReadFunctions.ReadUInt(reader),
                componentIndex = ReadFunctions.ReadByte(reader),
                functionHash = ReadFunctions.ReadInt(reader),
                payload = ReadFunctions.ReadBytesAndSizeSegment(reader)
            };
        }

        /// <summary>
        /// This must stay in step with ReadRpcMessage; a layout change made to CommandMessage does
        /// not carry over here.
        /// </summary>
        public static void WriteRpcMessage(NetworkWriter writer, RpcMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
            WriteFunctions.WriteByte(writer, value.componentIndex);
            WriteFunctions.WriteInt(writer, value.functionHash);
            WriteFunctions.WriteBytesAndSizeSegment(writer, value.payload);
        }

        // Mirror.SpawnMessage
        public static SpawnMessage ReadSpawnMessage(NetworkReader reader)
        {
            // Reads nine fields in writer order: netId, the two flags, sceneId, assetId, the
            // transform as position, rotation and scale, and then the payload. isLocalPlayer is
            // read before isOwner here, which is the reverse of ChangeOwnerMessage.
            return new SpawnMessage
            {
                netId = ReadFunctions.ReadUInt(reader),
                isLocalPlayer = ReadFunctions.ReadBool(reader),
                isOwner = ReadFunctions.ReadBool(reader),
                sceneId = ReadFunctions.ReadULong(reader),
                assetId = ReadFunctions.ReadGuid(reader),
                position = ReadFunctions.ReadVector3(reader),
                rotation = ReadFunctions.ReadQuaternion(reader),
                scale = ReadFunctions.ReadVector3(reader),
                payload = ReadFunctions.ReadBytesAndSizeSegment(reader)
            };
        }

        /// <summary>
        /// Keep this sequence the same as ReadSpawnMessage; for example, if isOwner were written
        /// before isLocalPlayer while the reader kept its order, the two flags would swap on the
        /// receiving side without any error.
        /// </summary>
        public static void WriteSpawnMessage(NetworkWriter writer, SpawnMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
            WriteFunctions.WriteBool(writer, value.isLocalPlayer);
            WriteFunctions.WriteBool(writer, value.isOwner);
            WriteFunctions.WriteULong(writer, value.sceneId);
            WriteFunctions.WriteGuid(writer, value.assetId);
            // position and scale use the same Vector3 writer, so the reader tells them apart only
            // by their place in the stream: position is the first Vector3 and scale is the one
            // after the quaternion.
            WriteFunctions.WriteVector3(writer, value.position);
            WriteFunctions.WriteQuaternion(writer, value.rotation);
            WriteFunctions.WriteVector3(writer, value.scale);
            WriteFunctions.WriteBytesAndSizeSegment(writer, value.payload);
        }

        // Mirror.ChangeOwnerMessage
        public static ChangeOwnerMessage ReadChangeOwnerMessage(NetworkReader reader)
        {
            // Three fields in order: netId, then isOwner, then isLocalPlayer.
            return new ChangeOwnerMessage
            {
                netId = ReadFunctions.ReadUInt(reader),
                isOwner = ReadFunctions.ReadBool(reader),
                isLocalPlayer = ReadFunctions.ReadBool(reader)
            };
        }

        /// <summary>
        /// A trace: netId 5, isOwner true and isLocalPlayer false are written as 5, true, false;
        /// ReadChangeOwnerMessage gives the first bool to isOwner, so swapping only the two bool
        /// lines here would deliver isOwner false and isLocalPlayer true.
        /// </summary>
        public static void WriteChangeOwnerMessage(NetworkWriter writer, ChangeOwnerMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
            WriteFunctions.WriteBool(writer, value.isOwner);
            WriteFunctions.WriteBool(writer, value.isLocalPlayer);
        }

        // Mirror.ObjectSpawnStartedMessage
        public static ObjectSpawnStartedMessage ReadObjectSpawnStartedMessage(NetworkReader reader)
        {
            // This message has no fields, so it returns the default without touching the reader,
            // as ReadyMessage does.
            return default(ObjectSpawnStartedMessage);
        }
        /// <summary>
        /// An empty writer, paired with the empty read above.
        /// </summary>
        public static void WriteObjectSpawnStartedMessage(NetworkWriter writer, ObjectSpawnStartedMessage value)
        {
        }

        // Mirror.ObjectSpawnFinishedMessage
        public static ObjectSpawnFinishedMessage ReadObjectSpawnFinishedMessage(NetworkReader reader)
        {
            // This message has no fields, like ObjectSpawnStartedMessage, so the read consumes
            // nothing.
            return default(ObjectSpawnFinishedMessage);
        }
        /// <summary>
        /// This is empty to match ReadObjectSpawnFinishedMessage.
        /// </summary>
        public static void WriteObjectSpawnFinishedMessage(NetworkWriter writer, ObjectSpawnFinishedMessage value)
        {
        }

        // Mirror.ObjectDestroyMessage
        public static ObjectDestroyMessage ReadObjectDestroyMessage(NetworkReader reader)
        {
            // Only the netId is carried, so the reader consumes one uint and nothing more.
            return new ObjectDestroyMessage
            {
                netId = ReadFunctions.ReadUInt(reader)
            };
        }

        /// <summary>
        /// Writes only the netId, to match the single read in ReadObjectDestroyMessage.
        /// </summary>
        public static void WriteObjectDestroyMessage(NetworkWriter writer, ObjectDestroyMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
        }

        // Mirror.ObjectHideMessage
        public static ObjectHideMessage ReadObjectHideMessage(NetworkReader reader)
        {
            // Same single-uint layout as ObjectDestroyMessage, but it is a separate message type
            // with its own cache entries.
            return new ObjectHideMessage
            {
                netId = ReadFunctions.ReadUInt(reader)
            };
        }

        /// <summary>
        /// Writes only the netId.
        /// </summary>
        public static void WriteObjectHideMessage(NetworkWriter writer, ObjectHideMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
        }

        // Mirror.EntityStateMessage
        public static EntityStateMessage ReadEntityStateMessage(NetworkReader reader)
        {
            // Reads netId first and the payload segment last, the same placement the other
            // messages with a payload use.
            return new EntityStateMessage
            {
                netId = ReadFunctions.ReadUInt(reader),
                payload = ReadFunctions.ReadBytesAndSizeSegment(reader)
            };
        }

        /// <summary>
        /// The order matches ReadEntityStateMessage: netId, then payload.
        /// </summary>
        public static void WriteEntityStateMessage(NetworkWriter writer, EntityStateMessage value)
        {
            WriteFunctions.WriteUInt(writer, value.netId);
            WriteFunctions.WriteBytesAndSizeSegment(writer, value.payload);
        }

        // Mirror.NetworkPingMessage
        public static NetworkPingMessage ReadNetworkPingMessage(NetworkReader reader)
        {
            // A single double, localTime, read with the same double reader that NetworkPongMessage
            // uses.
            return new NetworkPingMessage
            {
                localTime = ReadFunctions.ReadDouble(reader)
            };
        }

        /// <summary>
        /// Writes localTime through the double writer that pairs with ReadDouble.
        /// </summary>
        public static void WriteNetworkPingMessage(NetworkWriter writer, NetworkPingMessage value)
        {
            WriteFunctions.WriteDouble(writer, value.localTime);
        }

        // Mirror.NetworkPongMessage
        public static NetworkPongMessage ReadNetworkPongMessage(NetworkReader reader)
        {
            // Two doubles in order, localTime then predictionErrorUnadjusted; because both have
            // the same type, only their order tells them apart.
            return new NetworkPongMessage
            {
                localTime = ReadFunctions.ReadDouble(reader),
                predictionErrorUnadjusted = ReadFunctions.ReadDouble(reader)
            };
        }

        /// <summary>
        /// The order must match ReadNetworkPongMessage; swapping these lines would exchange the two
        /// values on the receiving side without any error, because both are doubles.
        /// </summary>
        public static void WriteNetworkPongMessage(NetworkWriter writer, NetworkPongMessage value)
        {
            WriteFunctions.WriteDouble(writer, value.localTime);
            WriteFunctions.WriteDouble(writer, value.predictionErrorUnadjusted);
        }

        /// <summary>
        /// Unity calls this static method once at runtime before the first scene loads, so the
        /// caches are filled before any scene object's code runs.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
        public static void InitReadWriters()
        {
            // WriterCache<T>.write is a static field on a generic class, so each T has its own
            // slot; assigning a method group stores a delegate that later lookups by type call
            // directly.
            WriterCache<byte>.write = WriteFunctions.WriteByte;
            // Nullable variants get their own entries because byte? is a different type from byte
            // and has its own slot.
            WriterCache<byte?>.write = WriteFunctions.WriteByteNullable;
            WriterCache<sbyte>.write = WriteFunctions.WriteSByte;
            WriterCache<sbyte?>.write = WriteFunctions.WriteSByteNullable;
            WriterCache<char>.write = WriteFunctions.WriteChar;
            WriterCache<char?>.write = WriteFunctions.WriteCharNullable;
            WriterCache<bool>.write = WriteFunctions.WriteBool;
            WriterCache<bool?>.write = WriteFunctions.WriteBoolNullable;
            WriterCache<short>.write = WriteFunctions.WriteShort;
            WriterCache<short?>.write = WriteFunctions.WriteShortNullable;
            WriterCache<ushort>.write = WriteFunctions.WriteUShort;
            WriterCache<ushort?>.write = WriteFunctions.WriteUShortNullable;
            WriterCache<int>.write = WriteFunctions.WriteInt;
            WriterCache<int?>.write = WriteFunctions.WriteIntNullable;
            WriterCache<uint>.write = WriteFunctions.WriteUInt;
            WriterCache<uint?>.write = WriteFunctions.WriteUIntNullable;
            WriterCache<long>.write = WriteFunctions.WriteLong;
            WriterCache<long?>.write = WriteFunctions.WriteLongNullable;
            WriterCache<ulong>.write = WriteFunctions.WriteULong;
            WriterCache<ulong?>.write = WriteFunctions.WriteULongNullable;
            WriterCache<float>.write = WriteFunctions.WriteFloat;
            WriterCache<float?>.write = WriteFunctions.WriteFloatNullable;
            WriterCache<double>.write = WriteFunctions.WriteDouble;
            WriterCache<double?>.write = WriteFunctions.WriteDoubleNullable;
            WriterCache<decimal>.write = WriteFunctions.WriteDecimal;
            WriterCache<decimal?>.write = WriteFunctions.WriteDecimalNullable;
            // string has no separate nullable entry because it is already a reference type.
            WriterCache<string>.write = WriteFunctions.WriteString;
            // Both ArraySegment<byte> and byte[] are registered, and each has its own paired
            // reader in the block below.
            WriterCache<ArraySegment<byte>>.write = WriteFunctions.WriteBytesAndSizeSegment;
            WriterCache<byte[]>.write = WriteFunctions.WriteBytesAndSize;
            WriterCache<Vector2>.write = WriteFunctions.WriteVector2;
            WriterCache<Vector2?>.write = WriteFunctions.WriteVector2Nullable;
            WriterCache<Vector3>.write = WriteFunctions.WriteVector3;
            WriterCache<Vector3?>.write = WriteFunctions.WriteVector3Nullable;
            WriterCache<Vector4>.write = WriteFunctions.WriteVector4;
            WriterCache<Vector4?>.write = WriteFunctions.WriteVector4Nullable;
            WriterCache<Vector2Int>.write = WriteFunctions.WriteVector2Int;
            WriterCache<Vector2Int?>.write = WriteFunctions.WriteVector2IntNullable;
            WriterCache<Vector3Int>.write = WriteFunctions.WriteVector3Int;
            WriterCache<Vector3Int?>.write = WriteFunctions.WriteVector3IntNullable;
            WriterCache<Color>.write = WriteFunctions.WriteColor;
            WriterCache<Color?>.write = WriteFunctions.WriteColorNullable;
            WriterCache<Color32>.write = WriteFunctions.WriteColor32;
            WriterCache<Color32?>.write = WriteFunctions.WriteColor32Nullable;
            WriterCache<Quaternion>.write = WriteFunctions.WriteQuaternion;
            WriterCache<Quaternion?>.write = WriteFunctions.WriteQuaternionNullable;
            WriterCache<Rect>.write = WriteFunctions.WriteRect;
            WriterCache<Rect?>.write = WriteFunctions.WriteRectNullable;
            WriterCache<Plane>.write = WriteFunctions.WritePlane;
            WriterCache<Plane?>.write = WriteFunctions.WritePlaneNullable;
            WriterCache<Ray>.write = WriteFunctions.WriteRay;
            WriterCache<Ray?>.write = WriteFunctions.WriteRayNullable;
            WriterCache<Matrix4x4>.write = WriteFunctions.WriteMatrix4x4;
            WriterCache<Matrix4x4?>.write = WriteFunctions.WriteMatrix4x4Nullable;
            WriterCache<System.Guid>.write = WriteFunctions.WriteGuid;
            WriterCache<System.Guid?>.write = WriteFunctions.WriteGuidNullable;
            // Object references, namely NetworkIdentity, NetworkBehaviour, Transform and
            // GameObject, each get a writer of their own.
            WriterCache<NetworkIdentity>.write = WriteFunctions.WriteNetworkIdentity;
            WriterCache<NetworkBehaviour>.write = WriteFunctions.WriteNetworkBehaviour;
            WriterCache<Transform>.write = WriteFunctions.WriteTransform;
            WriterCache<GameObject>.write = WriteFunctions.WriteGameObject;
            WriterCache<System.Uri>.write = WriteFunctions.WriteUri;
            WriterCache<Texture2D>.write = WriteFunctions.WriteTexture2D;
            WriterCache<Sprite>.write = WriteFunctions.WriteSprite;
            // The message writers are the methods defined above in this class, so editing one of
            // them changes what its entry here sends.
            WriterCache<ReadyMessage>.write = GeneratedNetworkCode.WriteReadyMessage;
            WriterCache<NotReadyMessage>.write = GeneratedNetworkCode.WriteNotReadyMessage;
            WriterCache<AddPlayerMessage>.write = GeneratedNetworkCode.WriteAddPlayerMessage;
            WriterCache<SceneMessage>.write = GeneratedNetworkCode.WriteSceneMessage;
            WriterCache<SceneOperation>.write = GeneratedNetworkCode.WriteSceneOperation;
            WriterCache<CommandMessage>.write = GeneratedNetworkCode.WriteCommandMessage;
            WriterCache<RpcMessage>.write = GeneratedNetworkCode.WriteRpcMessage;
            WriterCache<SpawnMessage>.write = GeneratedNetworkCode.WriteSpawnMessage;
            WriterCache<ChangeOwnerMessage>.write = GeneratedNetworkCode.WriteChangeOwnerMessage;
            WriterCache<ObjectSpawnStartedMessage>.write = GeneratedNetworkCode.WriteObjectSpawnStartedMessage;
            WriterCache<ObjectSpawnFinishedMessage>.write = GeneratedNetworkCode.WriteObjectSpawnFinishedMessage;
            WriterCache<ObjectDestroyMessage>.write = GeneratedNetworkCode.WriteObjectDestroyMessage;
            WriterCache<ObjectHideMessage>.write = GeneratedNetworkCode.WriteObjectHideMessage;
            WriterCache<EntityStateMessage>.write = GeneratedNetworkCode.WriteEntityStateMessage;
            WriterCache<NetworkPingMessage>.write = GeneratedNetworkCode.WriteNetworkPingMessage;
            WriterCache<NetworkPongMessage>.write = GeneratedNetworkCode.WriteNetworkPongMessage;
            // The reader registrations mirror the writer list, so each type written through
            // WriterCache above also has a reader in ReaderCache.
            ReaderCache<byte>.read = ReadFunctions.ReadByte;
            ReaderCache<byte?>.read = ReadFunctions.ReadByteNullable;
            ReaderCache<sbyte>.read = ReadFunctions.ReadSByte;
            ReaderCache<sbyte?>.read = ReadFunctions.ReadSByteNullable;
            ReaderCache<char>.read = ReadFunctions.ReadChar;
            ReaderCache<char?>.read = ReadFunctions.ReadCharNullable;
            ReaderCache<bool>.read = ReadFunctions.ReadBool;
            ReaderCache<bool?>.read = ReadFunctions.ReadBoolNullable;
            ReaderCache<short>.read = ReadFunctions.ReadShort;
            ReaderCache<short?>.read = ReadFunctions.ReadShortNullable;
            ReaderCache<ushort>.read = ReadFunctions.ReadUShort;
            ReaderCache<ushort?>.read = ReadFunctions.ReadUShortNullable;
            ReaderCache<int>.read = ReadFunctions.ReadInt;
            ReaderCache<int?>.read = ReadFunctions.ReadIntNullable;
            ReaderCache<uint>.read = ReadFunctions.ReadUInt;
            ReaderCache<uint?>.read = ReadFunctions.ReadUIntNullable;
            ReaderCache<long>.read = ReadFunctions.ReadLong;
            ReaderCache<long?>.read = ReadFunctions.ReadLongNullable;
            ReaderCache<ulong>.read = ReadFunctions.ReadULong;
            ReaderCache<ulong?>.read = ReadFunctions.ReadULongNullable;
            ReaderCache<float>.read = ReadFunctions.ReadFloat;
            ReaderCache<float?>.read = ReadFunctions.ReadFloatNullable;
            ReaderCache<double>.read = ReadFunctions.ReadDouble;
            ReaderCache<double?>.read = ReadFunctions.ReadDoubleNullable;
            ReaderCache<decimal>.read = ReadFunctions.ReadDecimal;
            ReaderCache<decimal?>.read = ReadFunctions.ReadDecimalNullable;
            ReaderCache<string>.read = ReadFunctions.ReadString;
            ReaderCache<byte[]>.read = ReadFunctions.ReadBytesAndSize;
            ReaderCache<ArraySegment<byte>>.read = ReadFunctions.ReadBytesAndSizeSegment;
            ReaderCache<Vector2>.read = ReadFunctions.ReadVector2;
            ReaderCache<Vector2?>.read = ReadFunctions.ReadVector2Nullable;
            ReaderCache<Vector3>.read = ReadFunctions.ReadVector3;
            ReaderCache<Vector3?>.read = ReadFunctions.ReadVector3Nullable;
            ReaderCache<Vector4>.read = ReadFunctions.ReadVector4;
            ReaderCache<Vector4?>.read = ReadFunctions.ReadVector4Nullable;
            ReaderCache<Vector2Int>.read = ReadFunctions.ReadVector2Int;
            ReaderCache<Vector2Int?>.read = ReadFunctions.ReadVector2IntNullable;
            ReaderCache<Vector3Int>.read = ReadFunctions.ReadVector3Int;
            ReaderCache<Vector3Int?>.read = ReadFunctions.ReadVector3IntNullable;
            ReaderCache<Color>.read = ReadFunctions.ReadColor;
            ReaderCache<Color?>.read = ReadFunctions.ReadColorNullable;
            ReaderCache<Color32>.read = ReadFunctions.ReadColor32;
            ReaderCache<Color32?>.read = ReadFunctions.ReadColor32Nullable;
            ReaderCache<Quaternion>.read = ReadFunctions.ReadQuaternion;
            ReaderCache<Quaternion?>.read = ReadFunctions.ReadQuaternionNullable;
            ReaderCache<Rect>.read = ReadFunctions.ReadRect;
            ReaderCache<Rect?>.read = ReadFunctions.ReadRectNullable;
            ReaderCache<Plane>.read = ReadFunctions.ReadPlane;
            ReaderCache<Plane?>.read = ReadFunctions.ReadPlaneNullable;
            ReaderCache<Ray>.read = ReadFunctions.ReadRay;
            ReaderCache<Ray?>.read = ReadFunctions.ReadRayNullable;
            ReaderCache<Matrix4x4>.read = ReadFunctions.ReadMatrix4x4;
            ReaderCache<Matrix4x4?>.read = ReadFunctions.ReadMatrix4x4Nullable;
            ReaderCache<System.Guid>.read = ReadFunctions.ReadGuid;
            ReaderCache<System.Guid?>.read = ReadFunctions.ReadGuidNullable;
            ReaderCache<NetworkIdentity>.read = ReadFunctions.ReadNetworkIdentity;
            ReaderCache<NetworkBehaviour>.read = ReadFunctions.ReadNetworkBehaviour;
            // NetworkBehaviourSyncVar has a reader registered here but no entry in the writer list
            // above.
            ReaderCache<NetworkBehaviour.NetworkBehaviourSyncVar>.read = ReadFunctions.ReadNetworkBehaviourSyncVar;
            ReaderCache<Transform>.read = ReadFunctions.ReadTransform;
            ReaderCache<GameObject>.read = ReadFunctions.ReadGameObject;
            ReaderCache<System.Uri>.read = ReadFunctions.ReadUri;
            ReaderCache<Texture2D>.read = ReadFunctions.ReadTexture2D;
            ReaderCache<Sprite>.read = ReadFunctions.ReadSprite;
            // Message readers from this class, one for each message writer registered above, with
            // SceneOperation also registered on its own.
            ReaderCache<ReadyMessage>.read = GeneratedNetworkCode.ReadReadyMessage;
            ReaderCache<NotReadyMessage>.read = GeneratedNetworkCode.ReadNotReadyMessage;
            ReaderCache<AddPlayerMessage>.read = GeneratedNetworkCode.ReadAddPlayerMessage;
            ReaderCache<SceneMessage>.read = GeneratedNetworkCode.ReadSceneMessage;
            ReaderCache<SceneOperation>.read = GeneratedNetworkCode.ReadSceneOperation;
            ReaderCache<CommandMessage>.read = GeneratedNetworkCode.ReadCommandMessage;
            ReaderCache<RpcMessage>.read = GeneratedNetworkCode.ReadRpcMessage;
            ReaderCache<SpawnMessage>.read = GeneratedNetworkCode.ReadSpawnMessage;
            ReaderCache<ChangeOwnerMessage>.read = GeneratedNetworkCode.ReadChangeOwnerMessage;
            ReaderCache<ObjectSpawnStartedMessage>.read = GeneratedNetworkCode.ReadObjectSpawnStartedMessage;
            ReaderCache<ObjectSpawnFinishedMessage>.read = GeneratedNetworkCode.ReadObjectSpawnFinishedMessage;
            ReaderCache<ObjectDestroyMessage>.read = GeneratedNetworkCode.ReadObjectDestroyMessage;
            ReaderCache<ObjectHideMessage>.read = GeneratedNetworkCode.ReadObjectHideMessage;
            ReaderCache<EntityStateMessage>.read = GeneratedNetworkCode.ReadEntityStateMessage;
            ReaderCache<NetworkPingMessage>.read = GeneratedNetworkCode.ReadNetworkPingMessage;
            // This is the last entry; a new message type needs both a ReaderCache line and a
            // WriterCache line here, or its cache slot stays null.
            ReaderCache<NetworkPongMessage>.read = GeneratedNetworkCode.ReadNetworkPongMessage;
        }
    }
}
