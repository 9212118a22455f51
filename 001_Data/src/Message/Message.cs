/*
 * Defines protobuf-net message contracts that carry game data as binary protocol buffers: integer
 * bonus totals for a role and for each city, a notice wrapping a single recruit switch, a city
 * build upgrade request, a code redemption request and its reply, and planet progress records.
 * Each class is a property bag with no logic of its own. ProtoMember tag numbers fix the wire
 * layout, so bytes decode straight into these objects and encode back out. Container messages nest
 * others: ResCityBuff holds CityBuff entries, SwitchBuffNotice wraps a SwitchBuff, ResUseCDKey
 * holds AwardInfo entries, and PlanetInfo wraps a BaseInfo that can carry an AllTargetAndUnion
 * list of TargetAndUnion records. Several top-level messages nest a one-value MsgID enum, and
 * every class keeps an extension slot so that fields it does not declare survive a read and
 * rewrite.
 */
namespace Message {
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RoleBuff")]
  public partial class RoleBuff : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds a flat set of int32 bonus values, all optional and defaulting to zero, so a message
    /// that sets only a few of them carries only those on the wire and the rest read back as zero.
    /// protobuf-net builds an instance through this parameterless constructor before filling its
    /// members.
    /// </summary>
    public RoleBuff() {}
    
    /// <summary>
    /// Every backing field starts at default(int), matching the DefaultValue attribute below.
    /// protobuf-net treats a value equal to that default as unset and skips it when writing, so
    /// after a round trip an explicit zero and an unsent field look the same.
    /// </summary>
    private int _resourceLimit = default(int);
    /// <summary>
    /// Tag 1 is the field's identity on the wire, while Name only affects schema text. Renaming the
    /// property therefore leaves the bytes unchanged, but changing the number stops data written
    /// with the old number from landing here. TwosComplement writes a plain varint, so a negative
    /// value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"resourceLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resourceLimit {
      get { return _resourceLimit; }
      set { _resourceLimit = value; }
    }
    /// <summary>
    /// The four rise fields (tags 2 to 5) are independent plain integers. This type neither sums
    /// them nor relates them to resourceLimit.
    /// </summary>
    private int _steelRise = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"steelRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int steelRise {
      get { return _steelRise; }
      set { _steelRise = value; }
    }
    private int _crystalRise = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"crystalRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int crystalRise {
      get { return _crystalRise; }
      set { _crystalRise = value; }
    }
    private int _h2Rise = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"h2Rise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int h2Rise {
      get { return _h2Rise; }
      set { _h2Rise = value; }
    }
    private int _waterRise = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"waterRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int waterRise {
      get { return _waterRise; }
      set { _waterRise = value; }
    }
    /// <summary>
    /// The percent fields hold whole numbers exactly as set, for example 15 stays 15, because the
    /// type does no scaling or clamping. How the number is applied is decided by whatever reads it.
    /// </summary>
    private int _steelCollectRisePercent = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"steelCollectRisePercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int steelCollectRisePercent {
      get { return _steelCollectRisePercent; }
      set { _steelCollectRisePercent = value; }
    }
    private int _crystalCollectRisePercent = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"crystalCollectRisePercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int crystalCollectRisePercent {
      get { return _crystalCollectRisePercent; }
      set { _crystalCollectRisePercent = value; }
    }
    private int _h2CollectRisePercent = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"h2CollectRisePercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int h2CollectRisePercent {
      get { return _h2CollectRisePercent; }
      set { _h2CollectRisePercent = value; }
    }
    private int _waterCollectRisePercent = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"waterCollectRisePercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int waterCollectRisePercent {
      get { return _waterCollectRisePercent; }
      set { _waterCollectRisePercent = value; }
    }
    /// <summary>
    /// unlockStarTavern is an int rather than a bool, so any nonzero value is sent as is. Only zero
    /// is dropped as the default.
    /// </summary>
    private int _unlockStarTavern = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"unlockStarTavern", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unlockStarTavern {
      get { return _unlockStarTavern; }
      set { _unlockStarTavern = value; }
    }
    private int _unlockGalaxyTavern = default(int);
    /// <summary>
    /// Tag 12 follows tag 10, and no member here uses 11. Protobuf matches fields by number, so the
    /// gap costs nothing on the wire, and tags do not have to be contiguous or follow declaration
    /// order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"unlockGalaxyTavern", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int unlockGalaxyTavern {
      get { return _unlockGalaxyTavern; }
      set { _unlockGalaxyTavern = value; }
    }
    private int _exchange = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"exchange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int exchange {
      get { return _exchange; }
      set { _exchange = value; }
    }
    /// <summary>
    /// freeRecruitTime is a bare int32 with no unit fixed by this type. A value of zero is omitted
    /// like every other default.
    /// </summary>
    private int _freeRecruitTime = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"freeRecruitTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int freeRecruitTime {
      get { return _freeRecruitTime; }
      set { _freeRecruitTime = value; }
    }
    private int _cashRecruit = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"cashRecruit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cashRecruit {
      get { return _cashRecruit; }
      set { _cashRecruit = value; }
    }
    private int _fame = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"fame", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int fame {
      get { return _fame; }
      set { _fame = value; }
    }
    /// <summary>
    /// isUnlockExchange carries a flag-like value as an int. As with the other optional members,
    /// zero is not written, so a reader sees zero whether the sender set it or left it out.
    /// </summary>
    private int _isUnlockExchange = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"isUnlockExchange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int isUnlockExchange {
      get { return _isUnlockExchange; }
      set { _isUnlockExchange = value; }
    }
    /// <summary>
    /// Holds fields whose tags this class does not declare, so data from a wider schema is kept and
    /// written back out on re-serialization. It stays null until protobuf-net first asks for it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Explicit interface implementation, so the slot is reachable only through IExtensible. The
    /// library helper lazily creates the extension object in the referenced field when
    /// createIfMissing is true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResCityBuff")]
  public partial class ResCityBuff : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Carries a list of per-city bonus records together with a required handling type, and nests a
    /// MsgID constant for this message.
    /// </summary>
    public ResCityBuff() {}
    
    /// <summary>
    /// The list is created once and exposed only through a getter. protobuf-net adds decoded
    /// entries to this same instance, so deserializing into an existing object appends rather than
    /// replaces, and callers fill it with Add. An empty list writes nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Message.CityBuff> _cityBuff = new global::System.Collections.Generic.List<Message.CityBuff>();
    /// <summary>
    /// Each element goes out as its own tag-1 entry containing a length-delimited nested CityBuff,
    /// in list order. On decode the entries come back in the same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"cityBuff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Message.CityBuff> cityBuff {
      get { return _cityBuff; }
    }
  
    /// <summary>
    /// The required type field is always written, even when the enum holds its zero value. This
    /// differs from the optional ints, which drop zero.
    /// </summary>
    private Message.DataHandleType _type;
    /// <summary>
    /// Enum values travel as varints of their underlying integer. Only values that the
    /// DataHandleType enum declares map back to named members on decode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Message.DataHandleType type {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    /// <summary>
    /// A single-value enum nested inside the class, so each message type can have its own MsgID
    /// without a name clash. It is read as ResCityBuff.MsgID.eMsgID.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
    public enum MsgID {
      
      /// <summary>
      /// ProtoEnum pins the member's protobuf name and number. Changing Value here changes the
      /// constant that code reading eMsgID sees.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=800101)]
      eMsgID = 800101
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CityBuff")]
  public partial class CityBuff : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Per-city bonus record identified by cityId. Like RoleBuff, every member is an optional int32
    /// defaulting to zero, and zero-valued members are left off the wire.
    /// </summary>
    public CityBuff() {}
    
    /// <summary>
    /// cityId is optional, so a record for city id zero is decoded with no visible difference from
    /// one whose id was never sent.
    /// </summary>
    private int _cityId = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cityId {
      get { return _cityId; }
      set { _cityId = value; }
    }
    /// <summary>
    /// cost, troopsCount, draftQueue and taxBase (tags 2 to 5) are stored independently. The type
    /// enforces no relation such as a count staying within a limit.
    /// </summary>
    private int _cost = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost {
      get { return _cost; }
      set { _cost = value; }
    }
    private int _troopsCount = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"troopsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopsCount {
      get { return _troopsCount; }
      set { _troopsCount = value; }
    }
    private int _draftQueue = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"draftQueue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int draftQueue {
      get { return _draftQueue; }
      set { _draftQueue = value; }
    }
    private int _taxBase = default(int);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"taxBase", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int taxBase {
      get { return _taxBase; }
      set { _taxBase = value; }
    }
    /// <summary>
    /// The time fields in this class (reserveRecoveryTime, draftTime, warningTime, withdrawTime)
    /// are bare int32 values. This type fixes no unit and accepts negatives.
    /// </summary>
    private int _reserveRecoveryTime = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"reserveRecoveryTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reserveRecoveryTime {
      get { return _reserveRecoveryTime; }
      set { _reserveRecoveryTime = value; }
    }
    private int _draftTime = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"draftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int draftTime {
      get { return _draftTime; }
      set { _draftTime = value; }
    }
    private int _forward = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"forward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int forward {
      get { return _forward; }
      set { _forward = value; }
    }
    /// <summary>
    /// The two durability values and defenseLevel are separate tags, so a sender can update one
    /// without touching the others. An unsent one still reads back as zero.
    /// </summary>
    private int _cityDurability = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"cityDurability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cityDurability {
      get { return _cityDurability; }
      set { _cityDurability = value; }
    }
    private int _centerDurability = default(int);
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"centerDurability", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int centerDurability {
      get { return _centerDurability; }
      set { _centerDurability = value; }
    }
    private int _defenseLevel = default(int);
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"defenseLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseLevel {
      get { return _defenseLevel; }
      set { _defenseLevel = value; }
    }
    private int _defenseTroops = default(int);
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"defenseTroops", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseTroops {
      get { return _defenseTroops; }
      set { _defenseTroops = value; }
    }
    /// <summary>
    /// reserveLimit and troopStationCountLimit are plain limits. Nothing here checks the matching
    /// counts against them.
    /// </summary>
    private int _reserveLimit = default(int);
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"reserveLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reserveLimit {
      get { return _reserveLimit; }
      set { _reserveLimit = value; }
    }
    private int _warningTime = default(int);
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"warningTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int warningTime {
      get { return _warningTime; }
      set { _warningTime = value; }
    }
    private int _viewField = default(int);
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"viewField", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int viewField {
      get { return _viewField; }
      set { _viewField = value; }
    }
    private int _heroArmyCount = default(int);
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"heroArmyCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroArmyCount {
      get { return _heroArmyCount; }
      set { _heroArmyCount = value; }
    }
    /// <summary>
    /// The four defense percent fields (tags 17 to 20) are whole numbers stored unscaled. The type
    /// does not say whether they add to or multiply a base.
    /// </summary>
    private int _defenseGeneralHurtPercent = default(int);
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"defenseGeneralHurtPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseGeneralHurtPercent {
      get { return _defenseGeneralHurtPercent; }
      set { _defenseGeneralHurtPercent = value; }
    }
    private int _defenseMagicHurtPercent = default(int);
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"defenseMagicHurtPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseMagicHurtPercent {
      get { return _defenseMagicHurtPercent; }
      set { _defenseMagicHurtPercent = value; }
    }
    private int _defenseGeneralAttackPercent = default(int);
    [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"defenseGeneralAttackPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseGeneralAttackPercent {
      get { return _defenseGeneralAttackPercent; }
      set { _defenseGeneralAttackPercent = value; }
    }
    private int _defenseMagicAttackPercent = default(int);
    [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"defenseMagicAttackPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int defenseMagicAttackPercent {
      get { return _defenseMagicAttackPercent; }
      set { _defenseMagicAttackPercent = value; }
    }
    private int _heroPowerRecoverSpeed = default(int);
    [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"heroPowerRecoverSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int heroPowerRecoverSpeed {
      get { return _heroPowerRecoverSpeed; }
      set { _heroPowerRecoverSpeed = value; }
    }
    private int _troopStationCountLimit = default(int);
    [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"troopStationCountLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int troopStationCountLimit {
      get { return _troopStationCountLimit; }
      set { _troopStationCountLimit = value; }
    }
    private int _resourceRise = default(int);
    [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"resourceRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int resourceRise {
      get { return _resourceRise; }
      set { _resourceRise = value; }
    }
    private int _taxRise = default(int);
    [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"taxRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int taxRise {
      get { return _taxRise; }
      set { _taxRise = value; }
    }
    private int _marchSpeed = default(int);
    [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"marchSpeed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int marchSpeed {
      get { return _marchSpeed; }
      set { _marchSpeed = value; }
    }
    /// <summary>
    /// Despite the reduce wording, the value is stored with whatever sign the sender gives. The
    /// type performs no subtraction or range check.
    /// </summary>
    private int _reduceBuildSpeedPercent = default(int);
    [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"reduceBuildSpeedPercent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int reduceBuildSpeedPercent {
      get { return _reduceBuildSpeedPercent; }
      set { _reduceBuildSpeedPercent = value; }
    }
    private int _withdrawTime = default(int);
    [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"withdrawTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int withdrawTime {
      get { return _withdrawTime; }
      set { _withdrawTime = value; }
    }
    /// <summary>
    /// Extension slot as in RoleBuff. Unknown tags read into this CityBuff are kept here and
    /// re-emitted on write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SwitchBuffNotice")]
  public partial class SwitchBuffNotice : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Notice message wrapping exactly one SwitchBuff. Its only member is required, so the nested
    /// message is written on every serialization.
    /// </summary>
    public SwitchBuffNotice() {}
    
    /// <summary>
    /// Starts out null, so the caller must assign a SwitchBuff before serializing this required
    /// member.
    /// </summary>
    private Message.SwitchBuff _switchBuff;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"switchBuff", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Message.SwitchBuff switchBuff {
      get { return _switchBuff; }
      set { _switchBuff = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
    public enum MsgID {
      
      [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=800102)]
      eMsgID = 800102
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SwitchBuff")]
  public partial class SwitchBuff : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds one switch value, recruitBatch, sent as a required field.
    /// </summary>
    public SwitchBuff() {}
    
    /// <summary>
    /// Because recruitBatch is required, false is written explicitly, whereas an optional bool at
    /// its default would be skipped.
    /// </summary>
    private bool _recruitBatch;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"recruitBatch", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool recruitBatch {
      get { return _recruitBatch; }
      set { _recruitBatch = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqUpgradeCityBuild")]
  public partial class ReqUpgradeCityBuild : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Request naming a city, a build or tech id and a CityBuildHandleType. All three members are
    /// required, so each is written even when zero.
    /// </summary>
    public ReqUpgradeCityBuild() {}
    
    private int _cityId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cityId {
      get { return _cityId; }
      set { _cityId = value; }
    }
    /// <summary>
    /// buildTechId is a plain int32. This type does not check it against any catalogue of builds or
    /// techs.
    /// </summary>
    private int _buildTechId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"buildTechId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int buildTechId {
      get { return _buildTechId; }
      set { _buildTechId = value; }
    }
    private Message.CityBuildHandleType _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Message.CityBuildHandleType type {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
    public enum MsgID {
      
      [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=400101)]
      eMsgID = 400101
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqUseCDKey")]
  public partial class ReqUseCDKey : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Request carrying one required string field, cdkey.
    /// </summary>
    public ReqUseCDKey() {}
    
    /// <summary>
    /// Protobuf sends strings as UTF-8 bytes with a length prefix. The value keeps its exact
    /// characters, including case and surrounding spaces, as given.
    /// </summary>
    private string _cdkey;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cdkey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string cdkey {
      get { return _cdkey; }
      set { _cdkey = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
    public enum MsgID {
      
      [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=111201)]
      eMsgID = 111201
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResUseCDKey")]
  public partial class ResUseCDKey : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Reply pairing a required int32 result with a list of awards.
    /// </summary>
    public ResUseCDKey() {}
    
    /// <summary>
    /// res is required, so a zero result is still written. The meaning of each value is not defined
    /// in this type.
    /// </summary>
    private int _res;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int res {
      get { return _res; }
      set { _res = value; }
    }
    /// <summary>
    /// Same getter-only list pattern as ResCityBuff.cityBuff. Decoding appends AwardInfo entries to
    /// this instance, and an empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Message.AwardInfo> _awards = new global::System.Collections.Generic.List<Message.AwardInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Message.AwardInfo> awards {
      get { return _awards; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  
    [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
    public enum MsgID {
      
      [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=111101)]
      eMsgID = 111101
    }
  
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TargetAndUnion")]
  public partial class TargetAndUnion : global::ProtoBuf.IExtensible {
    /// <summary>
    /// One entry naming a language id and a union name, with an optional rank and break-up flag.
    /// </summary>
    public TargetAndUnion() {}
    
    /// <summary>
    /// The required langugeId and unionName are written on every serialization.
    /// </summary>
    private int _langugeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"langugeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int langugeId {
      get { return _langugeId; }
      set { _langugeId = value; }
    }
    private string _unionName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string unionName {
      get { return _unionName; }
      set { _unionName = value; }
    }
    /// <summary>
    /// rank is optional with default zero, so a rank of zero is not sent and reads back as zero.
    /// </summary>
    private int _rank = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rank {
      get { return _rank; }
      set { _rank = value; }
    }
    /// <summary>
    /// isBreakUp defaults to false, so only true is written. A missing field and an explicit false
    /// decode the same.
    /// </summary>
    private bool _isBreakUp = default(bool);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"isBreakUp", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isBreakUp {
      get { return _isBreakUp; }
      set { _isBreakUp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AllTargetAndUnion")]
  public partial class AllTargetAndUnion : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Wraps a list of TargetAndUnion entries in its own message so BaseInfo can hold it as an
    /// optional, nullable field. A bare repeated field cannot express that difference: here null
    /// means not sent, while an empty AllTargetAndUnion is still written and decodes as present
    /// with no entries.
    /// </summary>
    public AllTargetAndUnion() {}
    
    /// <summary>
    /// Getter-only list, appended to by protobuf-net on decode. Callers add entries rather than
    /// assigning a new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<Message.TargetAndUnion> _list = new global::System.Collections.Generic.List<Message.TargetAndUnion>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<Message.TargetAndUnion> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BaseInfo")]
  public partial class BaseInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Progress record with five required scalars and an optional nested list. The scalars are
    /// always written, and the list only when set.
    /// </summary>
    public BaseInfo() {}
    
    private int _cId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cId {
      get { return _cId; }
      set { _cId = value; }
    }
    /// <summary>
    /// rate is a bare required int32. This type does not relate it to finishTime or isFinished.
    /// </summary>
    private int _rate;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rate {
      get { return _rate; }
      set { _rate = value; }
    }
    /// <summary>
    /// finishTime is 64-bit, the only long among these types. Its unit is not fixed here.
    /// </summary>
    private long _finishTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"finishTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long finishTime {
      get { return _finishTime; }
      set { _finishTime = value; }
    }
    /// <summary>
    /// isProgressBar and isFinished are required bools, so false is written explicitly. The type
    /// does not keep them consistent with each other or with rate.
    /// </summary>
    private bool _isProgressBar;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isProgressBar", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isProgressBar {
      get { return _isProgressBar; }
      set { _isProgressBar = value; }
    }
    private bool _isFinished;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isFinished", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isFinished {
      get { return _isFinished; }
      set { _isFinished = value; }
    }
  
    /// <summary>
    /// Optional nested message with a null default. When null it is not written, and a decoded
    /// object that never received tag 6 leaves it null, so readers must check for null before using
    /// the list.
    /// </summary>
    private Message.AllTargetAndUnion _targetAndUnionList = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"targetAndUnionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Message.AllTargetAndUnion targetAndUnionList {
      get { return _targetAndUnionList; }
      set { _targetAndUnionList = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlanetInfo")]
  public partial class PlanetInfo : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Pairs a BaseInfo with a starId. Both members are required, and the nested BaseInfo is
    /// written as a length-delimited message under tag 1.
    /// </summary>
    public PlanetInfo() {}
    
    /// <summary>
    /// Starts out null, so a BaseInfo must be assigned before this PlanetInfo is serialized.
    /// </summary>
    private Message.BaseInfo _baseInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"baseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Message.BaseInfo baseInfo {
      get { return _baseInfo; }
      set { _baseInfo = value; }
    }
    /// <summary>
    /// starId is a plain required int32 written alongside the nested record.
    /// </summary>
    private int _starId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"starId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int starId {
      get { return _starId; }
      set { _starId = value; }
    }
    /// <summary>
    /// Extension slot as in the other classes. Tags other than 1 and 2 read into a PlanetInfo are
    /// kept here.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
