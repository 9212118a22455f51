/*
 * Reply message that carries many values in one protobuf-net payload: ints and longs, strings,
 * nested messages such as MyUnion, VLimit and OccupyUnion, and repeated lists of City, Hero, Troop
 * and other entries. Field numbers run from 1 to 46 with no gaps, and each one is the wire key for
 * its property, so renumbering any of them breaks the reading of data written with the old
 * numbers. Most members are required and always written; the few optional ones are skipped while
 * they equal their DefaultValue. The nested MsgID enum carries 100107.
 */
namespace Message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResPlayerInfo")]
    public class ResPlayerInfo : global::ProtoBuf.IExtensible
    {
        public ResPlayerInfo() {}
        
        private int _res;
        /// <summary>
        /// Required, so a 0 is still written; with TwosComplement a code from 0 to 127 takes one
        /// byte, while a negative code takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int res
        {
            get { return _res; }
            set { _res = value; }
        }
        /// <summary>
        /// Required 64-bit id encoded as a plain varint: values up to 127 need one byte, and an id
        /// such as 300 needs two.
        /// </summary>
        private long _userId;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"userId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long userId
        {
            get { return _userId; }
            set { _userId = value; }
        }
        /// <summary>
        /// Required string with no start value, so a new instance holds null here until it is set
        /// or read; protobuf-net writes strings as length-prefixed UTF-8.
        /// </summary>
        private string _userName;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"userName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string userName
        {
            get { return _userName; }
            set { _userName = value; }
        }
        /// <summary>
        /// Nested message written as a length-prefixed sub-message at field 4; it starts null until
        /// it is assigned or filled by a read.
        /// </summary>
        private MyUnion _myUnion;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"myUnion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public MyUnion myUnion
        {
            get { return _myUnion; }
            set { _myUnion = value; }
        }
        /// <summary>
        /// Carried as a plain long; the class sets no unit or range for it, so any conversion is
        /// left to the code that reads it.
        /// </summary>
        private long _curTime;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"curTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long curTime
        {
            get { return _curTime; }
            set { _curTime = value; }
        }
        /// <summary>
        /// One of three VLimit members, with land at field 8 and decree_limit at field 20; each is
        /// a separate nested message, so the same type holds different values in each field.
        /// </summary>
        private VLimit _prestige;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"prestige", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VLimit prestige
        {
            get { return _prestige; }
            set { _prestige = value; }
        }
        private int _forces;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"forces", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int forces
        {
            get { return _forces; }
            set { _forces = value; }
        }
        private VLimit _land;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"land", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VLimit land
        {
            get { return _land; }
            set { _land = value; }
        }
        private int _token;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int token
        {
            get { return _token; }
            set { _token = value; }
        }
        private int _warehouse;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"warehouse", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int warehouse
        {
            get { return _warehouse; }
            set { _warehouse = value; }
        }
        /// <summary>
        /// Fields 11 to 18 come as pairs of an int and a matching Rise int (steel, H, water,
        /// crystal); each is a separate required int, and nothing here ties a pair together or
        /// checks one against the other.
        /// </summary>
        private int _steel;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"steel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int steel
        {
            get { return _steel; }
            set { _steel = value; }
        }
        private int _steelRise;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"steelRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int steelRise
        {
            get { return _steelRise; }
            set { _steelRise = value; }
        }
        private int _H;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"H", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int H
        {
            get { return _H; }
            set { _H = value; }
        }
        private int _HRise;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"HRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int HRise
        {
            get { return _HRise; }
            set { _HRise = value; }
        }
        private int _water;
        [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"water", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int water
        {
            get { return _water; }
            set { _water = value; }
        }
        private int _waterRise;
        /// <summary>
        /// From field 16 on, every key (field number times 8 plus the wire type) is above 127 and
        /// takes two bytes; for waterRise that is 16 × 8 + 0 = 128.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"waterRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int waterRise
        {
            get { return _waterRise; }
            set { _waterRise = value; }
        }
        private int _crystal;
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"crystal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int crystal
        {
            get { return _crystal; }
            set { _crystal = value; }
        }
        private int _crystalRise;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"crystalRise", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int crystalRise
        {
            get { return _crystalRise; }
            set { _crystalRise = value; }
        }
        private int _coin;
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name=@"coin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int coin
        {
            get { return _coin; }
            set { _coin = value; }
        }
        private VLimit _decree_limit;
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name=@"decree_limit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public VLimit decree_limit
        {
            get { return _decree_limit; }
            set { _decree_limit = value; }
        }
        /// <summary>
        /// Repeated field with no setter: the list is created once, and protobuf-net appends each
        /// City it reads at field 21, so merging into an object that already holds cities keeps the
        /// old ones and adds the new ones after them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<City> _cityList = new global::System.Collections.Generic.List<City>();
        [global::ProtoBuf.ProtoMember(21, Name=@"cityList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<City> cityList
        {
            get { return _cityList; }
        }

        /// <summary>
        /// Like the other lists here, an empty list writes no bytes, so a reader cannot tell zero
        /// heroes from an absent field.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Hero> _heroList = new global::System.Collections.Generic.List<Hero>();
        [global::ProtoBuf.ProtoMember(22, Name=@"heroList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Hero> heroList
        {
            get { return _heroList; }
        }

        private readonly global::System.Collections.Generic.List<Troop> _troopList = new global::System.Collections.Generic.List<Troop>();
        [global::ProtoBuf.ProtoMember(23, Name=@"troopList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Troop> troopList
        {
            get { return _troopList; }
        }

        private readonly global::System.Collections.Generic.List<SkillInfo> _skillInfoList = new global::System.Collections.Generic.List<SkillInfo>();
        [global::ProtoBuf.ProtoMember(24, Name=@"skillInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SkillInfo> skillInfoList
        {
            get { return _skillInfoList; }
        }

        private readonly global::System.Collections.Generic.List<SoldierData> _soldierDataList = new global::System.Collections.Generic.List<SoldierData>();
        [global::ProtoBuf.ProtoMember(25, Name=@"soldierDataList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SoldierData> soldierDataList
        {
            get { return _soldierDataList; }
        }

        /// <summary>
        /// Required nested message at field 26, encoded the same way as myUnion, as a
        /// length-prefixed sub-message that starts null.
        /// </summary>
        private OccupyUnion _occupyUnion;
        [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"occupyUnion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public OccupyUnion occupyUnion
        {
            get { return _occupyUnion; }
            set { _occupyUnion = value; }
        }
        private int _blue;
        [global::ProtoBuf.ProtoMember(27, IsRequired = true, Name=@"blue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int blue
        {
            get { return _blue; }
            set { _blue = value; }
        }
        private int _skillExp;
        [global::ProtoBuf.ProtoMember(28, IsRequired = true, Name=@"skillExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skillExp
        {
            get { return _skillExp; }
            set { _skillExp = value; }
        }
        /// <summary>
        /// Required string that starts null, unlike sessionToken, which is optional and starts
        /// empty.
        /// </summary>
        private string _personalDes;
        [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name=@"personalDes", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string personalDes
        {
            get { return _personalDes; }
            set { _personalDes = value; }
        }
        /// <summary>
        /// Optional with a DefaultValue of 0, so a deadline of 0 is never written and a payload
        /// without field 30 reads back as 0; the reader sees the two cases as the same.
        /// </summary>
        private long _redeemDeadline = default(long);
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"redeemDeadline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long redeemDeadline
        {
            get { return _redeemDeadline; }
            set { _redeemDeadline = value; }
        }
        /// <summary>
        /// Optional string that defaults to empty: an empty token adds no bytes, while a
        /// 12-character ASCII token costs two key bytes, one length byte and 12 data bytes, 15 in
        /// all.
        /// </summary>
        private string _sessionToken = "";
        [global::System.ComponentModel.DefaultValue("")]
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"sessionToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string sessionToken
        {
            get { return _sessionToken; }
            set { _sessionToken = value; }
        }
        /// <summary>
        /// Required, unlike redeemDeadline and moveCityTime, so it is written even when it is 0.
        /// </summary>
        private long _newbieBuffDeadline;
        [global::ProtoBuf.ProtoMember(32, IsRequired = true, Name=@"newbieBuffDeadline", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long newbieBuffDeadline
        {
            get { return _newbieBuffDeadline; }
            set { _newbieBuffDeadline = value; }
        }
        private long _decreeRecoveTime;
        [global::ProtoBuf.ProtoMember(33, IsRequired = true, Name=@"decreeRecoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long decreeRecoveTime
        {
            get { return _decreeRecoveTime; }
            set { _decreeRecoveTime = value; }
        }
        private int _buyDecreeRemainCount;
        [global::ProtoBuf.ProtoMember(34, IsRequired = true, Name=@"buyDecreeRemainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int buyDecreeRemainCount
        {
            get { return _buyDecreeRemainCount; }
            set { _buyDecreeRemainCount = value; }
        }
        /// <summary>
        /// Repeated PushNotifItem entries at field 35; read-only like the other lists, so it is
        /// never null, and callers add to it rather than replace it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PushNotifItem> _pushNotiflist = new global::System.Collections.Generic.List<PushNotifItem>();
        [global::ProtoBuf.ProtoMember(35, Name=@"pushNotiflist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PushNotifItem> pushNotiflist
        {
            get { return _pushNotiflist; }
        }

        /// <summary>
        /// Optional with a DefaultValue of 0, the same rule as redeemDeadline: 0 is left out on
        /// write and assumed on read.
        /// </summary>
        private long _moveCityTime = default(long);
        [global::System.ComponentModel.DefaultValue(default(long))]
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"moveCityTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long moveCityTime
        {
            get { return _moveCityTime; }
            set { _moveCityTime = value; }
        }
        private int _BuyResourceNotice;
        [global::ProtoBuf.ProtoMember(37, IsRequired = true, Name=@"BuyResourceNotice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int BuyResourceNotice
        {
            get { return _BuyResourceNotice; }
            set { _BuyResourceNotice = value; }
        }
        private int _rewardCountNotice;
        [global::ProtoBuf.ProtoMember(38, IsRequired = true, Name=@"rewardCountNotice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rewardCountNotice
        {
            get { return _rewardCountNotice; }
            set { _rewardCountNotice = value; }
        }
        /// <summary>
        /// Fields 39 to 43 are required nested messages of five different types; each starts null
        /// and is written as a length-prefixed sub-message.
        /// </summary>
        private RoleBuff _roleBuffNotice;
        [global::ProtoBuf.ProtoMember(39, IsRequired = true, Name=@"roleBuffNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public RoleBuff roleBuffNotice
        {
            get { return _roleBuffNotice; }
            set { _roleBuffNotice = value; }
        }
        private SwitchBuff _switchBuffNotice;
        [global::ProtoBuf.ProtoMember(40, IsRequired = true, Name=@"switchBuffNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public SwitchBuff switchBuffNotice
        {
            get { return _switchBuffNotice; }
            set { _switchBuffNotice = value; }
        }
        private TaxViewInfo _taxViewInfoNotice;
        [global::ProtoBuf.ProtoMember(41, IsRequired = true, Name=@"taxViewInfoNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TaxViewInfo taxViewInfoNotice
        {
            get { return _taxViewInfoNotice; }
            set { _taxViewInfoNotice = value; }
        }
        private ChronicleVariable _chronicleVariableNotice;
        [global::ProtoBuf.ProtoMember(42, IsRequired = true, Name=@"chronicleVariableNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public ChronicleVariable chronicleVariableNotice
        {
            get { return _chronicleVariableNotice; }
            set { _chronicleVariableNotice = value; }
        }
        private AutoFjStatus _autoFjStatusNotice;
        [global::ProtoBuf.ProtoMember(43, IsRequired = true, Name=@"autoFjStatusNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AutoFjStatus autoFjStatusNotice
        {
            get { return _autoFjStatusNotice; }
            set { _autoFjStatusNotice = value; }
        }
        /// <summary>
        /// Repeated SoldierBuff entries; despite the singular name it holds any number of items,
        /// zero included.
        /// </summary>
        private readonly global::System.Collections.Generic.List<SoldierBuff> _soldierBuff = new global::System.Collections.Generic.List<SoldierBuff>();
        [global::ProtoBuf.ProtoMember(44, Name=@"soldierBuff", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<SoldierBuff> soldierBuff
        {
            get { return _soldierBuff; }
        }

        /// <summary>
        /// Optional int with a DefaultValue of 0: a value of 0 is skipped on write and a missing
        /// field 45 reads as 0, whereas forces at field 7 is required and always written.
        /// </summary>
        private int _oldMaxForces = default(int);
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"oldMaxForces", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int oldMaxForces
        {
            get { return _oldMaxForces; }
            set { _oldMaxForces = value; }
        }
        /// <summary>
        /// Last declared field; a new member needs an unused number such as 47, since reusing any
        /// of 1 to 46 would clash with data already written.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NPCBelongInfo> _npcCityBelongNotice = new global::System.Collections.Generic.List<NPCBelongInfo>();
        [global::ProtoBuf.ProtoMember(46, Name=@"npcCityBelongNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NPCBelongInfo> npcCityBelongNotice
        {
            get { return _npcCityBelongNotice; }
        }

        /// <summary>
        /// Keeps fields the stream holds but this class does not declare, so a payload with fields
        /// above 46 survives a read followed by a write.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
            [global::ProtoBuf.ProtoContract(Name=@"MsgID")]
            public enum MsgID
            {
                
                /// <summary>
                /// The Value given to ProtoEnum matches the C# constant, so the enum's name and its
                /// wire number stay in step.
                /// </summary>
                [global::ProtoBuf.ProtoEnum(Name=@"eMsgID", Value=100107)]
                eMsgID = 100107
            }
        
    }
}
