/*
 * Declares a synchronized lobby entity for one player, made of two parts. The first is a set of
 * account values, each held in a protected field tagged with a byte property ID and exposed
 * through a virtual property. The second is a catalogue of numbered remote calls. Each call pairs
 * a public Send method, which passes an integer ID from the RPC enum plus its arguments to the
 * inherited SendRPC, with a protected virtual handler tagged with the same ID. Every handler here
 * is empty, so all behaviour on receipt comes from subclasses that override them. The only method
 * with logic, SendRPCServerException, looks up and formats an error message for logging before it
 * sends the error codes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Zenlebex.Framework.Logging;
using Zenlebex.Framework.SyncEntityFramework;

namespace Zenlebex.Sqs.Common.Sync.LobbyView
{
    /// <summary>
    /// Passes its own closed generic type as the first type argument of SyncEntityBase, next to the
    /// peer and view types. TPeer must be a reference type that is a sync peer of its own type, and
    /// TView must derive from SyncViewBase over that same peer type. Any subclass inherits these
    /// constraints unchanged.
    /// </summary>
    public class LobbyAgentBase<TPeer, TView> : SyncEntityBase<LobbyAgentBase<TPeer, TView>, TPeer, TView>
        where TPeer : class, ISyncPeer<TPeer>
        where TView : SyncViewBase<TPeer>
    {
        #region common variables
        /// <summary>
        /// Members take implicit byte values from 0 in declaration order. MemberID is 0, Nickname
        /// 1, EnergyRecoveryTime 6, CurrentTroopIndex 7, VIPLv 10, PvPCDTime 13 and WBRemainCount
        /// 20. Each EntityProp attribute below casts one of these members to byte. Inserting or
        /// reordering a member therefore changes the number carried by every property declared
        /// after it.
        /// </summary>
        public enum Prop : byte
        {
            MemberID,
            Nickname,
            GamePoint,
            MallPoint,
            FriendPoint,
            Energy,
            EnergyRecoveryTime,
            CurrentTroopIndex,
            MaxTroopAmount,
            RankExp,
            VIPLv,
            MaxFriendAmount,
            PvPRemainCount,
            PvPCDTime,
            MaxEquipAmount,
            MaxCharAmount,
            MaxMaterialAmount,
            MaxInfChlPlayCount,
            InfChlRemainCount,
            MaxWBPlayCount,
            WBRemainCount,
            Revival,
        }

        /// <summary>
        /// Each property reads and writes the protected field of the same name with a Sync prefix,
        /// with no validation or change hook in this class. Because the properties are virtual, a
        /// subclass can intercept the getter or setter. Code here that reads a property, such as
        /// the warning log in SendRPCServerException reading Nickname, goes through that override,
        /// while the field itself is what the EntityProp attribute tags.
        /// </summary>
        public virtual ulong MemberID { get { return SyncMemberID; } set { SyncMemberID = value; } }
        public virtual string Nickname { get { return SyncNickname; } set { SyncNickname = value; } }
        public virtual ulong GamePoint { get { return SyncGamePoint; } set { SyncGamePoint = value; } }
        public virtual ulong MallPoint { get { return SyncMallPoint; } set { SyncMallPoint = value; } }
        public virtual ulong FriendPoint { get { return SyncFriendPoint; } set { SyncFriendPoint = value; } }
        /// <summary>
        /// Energy and most of the counters and caps below are unsigned, so they can hold no
        /// negative value. MaxTroopAmount and VIPLv are the exceptions, declared as int.
        /// </summary>
        public virtual uint Energy { get { return SyncEnergy; } set { SyncEnergy = value; } }
        /// <summary>
        /// The backing field is a DateTime, so until it is assigned this property returns
        /// default(DateTime), which is DateTime.MinValue.
        /// </summary>
        public virtual DateTime EnergyRecoveryTime { get { return SyncEnergyRecoveryTime; } set { SyncEnergyRecoveryTime = value; } }
        /// <summary>
        /// Stored as a byte, which limits the index to 0 through 255. This is the same type that
        /// SendRPCSetCurrentTroop, SendRPCReqTroopInfo and the PvP troop calls use for their index
        /// argument.
        /// </summary>
        public virtual byte CurrentTroopIndex { get { return SyncCurrentTroopIndex; } set { SyncCurrentTroopIndex = value; } }
        public virtual int MaxTroopAmount { get { return SyncMaxTroopAmount; } set { SyncMaxTroopAmount = value; } }
        public virtual ulong RankExp { get { return SyncRankExp; } set { SyncRankExp = value; } }
        public virtual int VIPLv { get { return SyncVIPLv; } set { SyncVIPLv = value; } }
        public virtual uint MaxFriendAmount { get { return SyncMaxFriendAmount; } set { SyncMaxFriendAmount = value; } }
        public virtual uint PvPRemainCount { get { return SyncPvPRemainCount; } set { SyncPvPRemainCount = value; } }
        /// <summary>
        /// A TimeSpan field that defaults to TimeSpan.Zero until assigned.
        /// </summary>
        public virtual TimeSpan PvPCDTime { get { return SyncPvPCDTime; } set { SyncPvPCDTime = value; } }
        public virtual uint MaxEquipAmount { get { return SyncMaxEquipAmount; } set { SyncMaxEquipAmount = value; } }
        public virtual uint MaxCharAmount { get { return SyncMaxCharAmount; } set { SyncMaxCharAmount = value; } }
        public virtual uint MaxMaterialAmount { get { return SyncMaxMaterialAmount; } set { SyncMaxMaterialAmount = value; } }
        public virtual uint MaxInfChlPlayCount { get { return SyncMaxInfChlPlayCount; } set { SyncMaxInfChlPlayCount = value; } }
        public virtual uint InfChlRemainCount { get { return SyncInfChlRemainCount; } set { SyncInfChlRemainCount = value; } }
        public virtual uint MaxWBPlayCount { get { return SyncMaxWBPlayCount; } set { SyncMaxWBPlayCount = value; } }
        public virtual uint WBRemainCount { get { return SyncWBRemainCount; } set { SyncWBRemainCount = value; } }

        /// <summary>
        /// Carries property ID 0. The ID comes from the attribute rather than the field name, so
        /// renaming the field keeps its ID, while pointing the attribute at another Prop member
        /// changes it.
        /// </summary>
        [EntityProp(ID = (byte)Prop.MemberID)]
        protected ulong SyncMemberID;

        /// <summary>
        /// Carries property ID 1. A string field defaults to null, so Nickname returns null until
        /// set. The concatenation in SendRPCServerException's log line treats that null as an empty
        /// string.
        /// </summary>
        [EntityProp(ID = (byte)Prop.Nickname)]
        protected string SyncNickname;

        [EntityProp(ID = (byte)Prop.GamePoint)]
        protected ulong SyncGamePoint;

        [EntityProp(ID = (byte)Prop.MallPoint)]
        protected ulong SyncMallPoint;

        [EntityProp(ID = (byte)Prop.FriendPoint)]
        protected ulong SyncFriendPoint;

        [EntityProp(ID = (byte)Prop.Energy)]
        protected uint SyncEnergy;

        /// <summary>
        /// Carries property ID 6. It holds a DateTime value, not a duration, unlike SyncPvPCDTime.
        /// </summary>
        [EntityProp(ID = (byte)Prop.EnergyRecoveryTime)]
        protected DateTime SyncEnergyRecoveryTime;

        /// <summary>
        /// Carries property ID 7, tagged on a byte field that backs CurrentTroopIndex.
        /// </summary>
        [EntityProp(ID = (byte)Prop.CurrentTroopIndex)]
        protected byte SyncCurrentTroopIndex;

        /// <summary>
        /// Carries property ID 8. It is a signed int, while the other Max caps in this class are
        /// uint.
        /// </summary>
        [EntityProp(ID = (byte)Prop.MaxTroopAmount)]
        protected int SyncMaxTroopAmount;

        [EntityProp(ID = (byte)Prop.RankExp)]
        protected ulong SyncRankExp;

        /// <summary>
        /// Carries property ID 10, declared as a signed int.
        /// </summary>
        [EntityProp(ID = (byte)Prop.VIPLv)]
        protected int SyncVIPLv;

        [EntityProp(ID = (byte)Prop.MaxFriendAmount)]
        protected uint SyncMaxFriendAmount;

        [EntityProp(ID = (byte)Prop.PvPRemainCount)]
        protected uint SyncPvPRemainCount;

        /// <summary>
        /// Carries property ID 13. It is a TimeSpan duration, not a point in time.
        /// </summary>
        [EntityProp(ID = (byte)Prop.PvPCDTime)]
        protected TimeSpan SyncPvPCDTime;
        
        [EntityProp(ID = (byte)Prop.MaxEquipAmount)]
        protected uint SyncMaxEquipAmount;

        [EntityProp(ID = (byte)Prop.MaxCharAmount)]
        protected uint SyncMaxCharAmount;

        [EntityProp(ID = (byte)Prop.MaxMaterialAmount)]
        protected uint SyncMaxMaterialAmount;

        [EntityProp(ID = (byte)Prop.MaxInfChlPlayCount)]
        protected uint SyncMaxInfChlPlayCount;

        [EntityProp(ID = (byte)Prop.InfChlRemainCount)]
        protected uint SyncInfChlRemainCount;

        [EntityProp(ID = (byte)Prop.MaxWBPlayCount)]
        protected uint SyncMaxWBPlayCount;

        /// <summary>
        /// Carries property ID 20, the last field tagged in this class.
        /// </summary>
        [EntityProp(ID = (byte)Prop.WBRemainCount)]
        protected uint SyncWBRemainCount;
        #endregion

        #region constructor
        /// <summary>
        /// Forwards the entity ID, entity type and serialized property map to the base and does no
        /// setup of its own. The map is keyed by byte, the same type the EntityProp attributes use
        /// for property IDs, such as 0 for MemberID or 20 for WBRemainCount.
        /// </summary>
        public LobbyAgentBase(int entityID, byte entityType, Dictionary<byte, object> serializedProps)
            : base(entityID, entityType, serializedProps)
        {
        }

        #endregion

        #region RPC functions

        #region ExceptionLog
        /// <summary>
        /// Values are implicit from 0. InvalidTroopInfoRequest is 0, InvalidSetCurrentTroop is 2,
        /// InvalidStartPvP is 16 and InvalidPveRewardAgain is 34. SendRPCServerException takes the
        /// code as a plain int and casts it back to this enum only to print its name in the warning
        /// log.
        /// </summary>
        public enum ExceptionCode
        {
            InvalidTroopInfoRequest, // 잘못된 부대정보요청
            InvalidSetTroopInfo, // 잘못된 부대정보설정
            InvalidSetCurrentTroop, // 잘못된 현재부대설정
            InvalidCharInfoRequest, // 잘못된 캐릭터정보 요청
            InvalidCharFusion, // 잘못된 캐릭 합성
            InvalidCharEnhanceByChar, // 잘못된 캐릭 강화
            InvalidCharEnhanceByMaterial, // 잘못된 캐릭 강화
            InvalidStartLevel, // 레벨시작
            InvalidEndLevel, // 레벨종료
            InvalidPassLevelTicket, // 패스 레벨 티켓
            InvalidFriendInvite, // 친구 초대
            InvalidFriendAccept, // 친구 받아들이기
            InvalidFriendDelete, // 친구 목록에서 삭제
            InvalidFriendList, // 친구 리스트 요청
            InvalidPrepareLevelBuff, // 전투 준비 부스터 오류
            InvalidBuyItemMall, // 아이템상점 구입
            InvalidStartPvP, // PvP 시작
            InvalidAddPvPPlayTimes, // PvP 추가 횟수
            InvalidEndPvP, // PvP 종료
            InvalidPvPRanking, // PvP 랭킹
            InvalidSetCharAIType, // AI유형 설정
            InvalidRecieveMailItem, // 우편 보상 받기.
            InvalidRecieveAllMailItem, // 우편 모두 받기
            InvalidStartInfChl, // 시작 무한 도전
            InvalidEndInfChl, // 종료 무한 도전
            InvalidUpgrade, // 업그레이드
            InvalidEvolve, // 각성
            InvalidSell, // 판매
            InvalidEquipMount, // 장비 장착
            InvalidSpendMallPoint, // 사용 상점 포인트
            InvalidWorldBoss, // 월드 보스
            InvalidCommonData, // 공용 데이터
            InvalidMission, // 업적 오류
            InvalidCompose, // 합성 오류
            InvalidPveRewardAgain, // 재도전 보상 오류
        }
        #endregion

        /// <summary>
        /// Holds the integer IDs for every remote call. Each Send method passes a member cast to
        /// int as the first argument of SendRPC, and each handler's EntityRPC attribute casts the
        /// same member, which is what pairs a sender with its handler. Because both sides use one
        /// enum, they stay matched within a build, but the numbers depend on declaration order.
        /// </summary>
        public enum RPC
        {
            /// <summary>
            /// Declared first but pinned to int.MaxValue. Only explicit values restart the implicit
            /// count, so this member does not affect the numbering of the members that follow.
            /// </summary>
            GMCommand = int.MaxValue,

            /// <summary>
            /// The explicit 0 restarts the sequence, so ReqTroopInfo is 1, ResTroopInfo 2,
            /// SetTroopInfo 3, SetCurrentTroop 4 and ReqCharInfo 5. Every later member is its
            /// predecessor plus one. Adding, removing or moving any member below therefore shifts
            /// the ID of every member after it.
            /// </summary>
            ServerException = 0,

            //------------------------------
            //       Character
            //------------------------------

            ReqTroopInfo,
            ResTroopInfo,
            /// <summary>
            /// SetTroopInfo reuses ResTroopInfo's argument layout: an index plus three character
            /// IDs. Neither SetTroopInfo nor SetCurrentTroop has a Res member after it.
            /// </summary>
            SetTroopInfo,
            SetCurrentTroop,

            ReqCharInfo,
            ResCharInfo,
            ReqCharInfoArray,
            ResCharInfoArray,
            /// <summary>
            /// CharRemoved has no Req or Res prefix; it carries a single character ID on its own.
            /// </summary>
            CharRemoved,

            ReqCharIDArray,
            ResCharIDArray,

            ReqCharFusion,
            ResCharFusion,

            ReqCharEnhanceByChar,
            ReqCharEnhanceByMaterial,
            ResCharEnhance,

            ReqCharBookInfo,
            ResCharBookInfo,

            //------------------------------
            //         Level
            //------------------------------

            ReqStartLevel,
            ResStartLevel,

            ReqEndLevel,
            ResEndLevel,

            ReqLevelInfo,
            ResLevelInfo,

            /// <summary>
            /// SendRPCReqLevelInfo and SendRPCResLevelInfo use these Array IDs. The ByID methods
            /// use ReqLevelInfo and ResLevelInfo, so the method names do not line up with the enum
            /// names.
            /// </summary>
            ReqLevelInfoArray,
            ResLevelInfoArray,

            ReqItemInfo,
            ResItemInfo,

            ReqPassLevelTicket,
            ResPassLevelTicket,

            //------------------------------
            //            Friend
            //------------------------------

            ReqFriendRecommend, // 친구 추천리스트 요청
            ResFriendRecommend, // 친구 추천리스트 결과
            ReqFriendInvite, // 친구 신청
            ResFriendInvite, // 친구 신청 결과
            ReqFriendList, // 친구 목록
            ResFriendList, // 친구 목록
            ReqFriendAccept, // 친구 수락
            ResFriendAccept, // 친구 수락 결과
            ReqFriendDelete, // 친구 삭제
            ResFriendDelete, // 친구 삭제 결과
            ReqPresentFriendPoint, // 우정 포인트 받기(친구에게 우정 포인트 제공)
            ResPresentFriendPoint, // 우정 포인트 받기(친구에게 우정 포인트 제공 응답)
            ReqPrepareLevelBuff, // 전투준비 레벨부스터 호출
            ResPrepareLevelBuff, // 전투준비 레벨부스터 결과
            ReqBuyItemMall, // 아이템 상점 구입
            ResBuyItemMall, // 아이템 상점 구입

            //------------------------------
            //         Current Time
            //------------------------------

            ReqCurrentTime,
            ResCurrentTime,

            //------------------------------
            //         PvP
            //------------------------------

            ReqPvPInfo,	                    // 본인 PvP 정보 요청
            ResPvPInfo,

            ReqPvPOpponent,
            ResPvPOpponent,

            ReqPvPRanking,			        // PvP 랭킹 요청
            ResPvPRanking,			        // PvP 랭킹 정보

            ReqPvPStart,			        // PvP 시작
            ResPvPStart,			        // PvP 확인 응답

            ReqPvPEnd,				        // PvP 결과
            ResPvPEnd,				        // PvP 결과

            ReqPvPSelfRank,                 // PvP 본인 전투력 랭킹
            ResPvPSelfRank,                 // PvP 본인 전투력 랭킹 정보

            /// <summary>
            /// These two PvP requests have no Res members; each carries only a ticket flag.
            /// </summary>
            ReqPvPRestCDTime,               // PvP CD 타임 리셋(또는 즉시 시작)
            ReqPvPAddPlayTime,              // PvP 추가 시작 가능 횟수

            ReqSetCharAIType,               // AI유형 설정

            ReqPvPRecord,                   // PvP 기록 요청
            ResPvPRecord,                   // PvP 기록 응답

            ReqSetPvPTroop,                 // PvP 부대 설정
            ResSetPvPTroop,

            ReqGetPvPTroop,                 // PvP 부대 얻기
            ResGetPvPTroop,

            ReqPvPSeasonInfo,               // 시즌 정보 요청
            ResPvPSeasonInfo,               // 시즌 정보 응답

            //------------------------------
            //        MailBox
            //------------------------------
            ReqMailBoxInfo,                 // 메일 정보 요청
            ResMailBoxInfo,                 // 메일 정보 응답

            ReqRecieveMailItem,             // 메일 아이템 수령
            ResRecieveMailItem,             // 메일 아이템 수령 응답

            ReqRecieveAllMailItem,          // 모든 메일 아이템 수령
            ResRecieveAllMailItem,          // 모든 메일 아이템 수령 응답

            ReqRecieveMailCount,            // 메일 갯수 수령
            ResRecieveMailCount,            // 메일 갯수 수령

            //------------------------------
            //          Mission
            //------------------------------
            ReqGetEventFlag,                // 요일/이벤트 미션 플레그 요청
            ResGetEventFlag,                // 요일/이벤트 미션 플레그 응답

            ReqSaveEventFlag,               // 요일/이벤트 미션 플레그 저장
            ResSaveEventFlag,               // 요일/이벤트 미션 플레그 저장

            //------------------------------
            //        Infinity Challenge
            //------------------------------
            ReqInfChlInfo,					// 무한도전 스테이지 정보 요청
            ResInfChlInfo,					// 무한도전 스테이지 정보 처리

            ReqStartInfChl,					// 무한도전 시작
            ResStartInfChl,					// 무한도전 시작 응답

            ReqEndInfChl,					// 무한도전 끝
            ResEndInfChl,					// 무한도전 끝 응답

            /// <summary>
            /// There is no Res member for this purchase request or for the reset request below it.
            /// </summary>
            ReqSetInfChlPlayTimes,			// 무한도전 추가 구매

            ReqResetInfChl,                  // 무한도전 리셋

            ReqEndWaveInfChl,               // 무한도전 중간에 나가기.
            ResEndWaveInfChl,

            //------------------------------
            //        캐릭터 육성
            //------------------------------
            ReqUpgradeChar,             // 캐릭터 업그레이드
            ResUpgradeChar,

            ReqEvolveChar,              // 캐릭터 각성
            ResEvolveChar,

            ReqSell,                    // 판매
            /// <summary>
            /// There is no ResSell member. ResConsumeItem, the next ID, carries success, the item
            /// type, the uid and a type ID.
            /// </summary>
            ResConsumeItem,             // 아이템 소모 결과

            //------------------------------
            //        장비 관련
            //------------------------------
            ReqEquipInfo,               // 장비 정보
            ResEquipInfo,               // 장비 정보          

            ReqEquipMount,              // 장착
            ResEquipMount,              // 장착 응답
            
            //------------------------------
            //        몰 포인트 사용
            //------------------------------
            ReqRevival,                 // 부활
            ResRevival,

            // World Boss

            ReqStartWorldBoss,          // 월드 보스 시작
            ResStartWorldBoss,          // 월드 보스 시작 응답

            ReqEndWorldBoss,            // 월드 보스 종료
            ResEndWorldBoss,            // 월드 보스 종료 응답

            ReqWorldBossInfo,           // 월드 보스 정보 요청
            ResWorldBossInfo,           // 월드 보스 정보

            ReqWBPlayerInfo,            // 월드 보스 플레이어 정보 요청
            ResWBPlayerInfo,            // 월드 보스 플레이어 정보

            ReqCurWBPlayerInfo,         // 현재 월드 보스 플레이어 정보 요청
            ResCurWBPlayerInfo,         // 현재 월드 보스 플레이어 정보

            ReqWBTopRank,               // 월드 보스 랭킹 정보 요청
            ResWBTopRank,               // 월드 보스 랭킹 정보

            ReqWBSelfRank,              // 월드 보스 본인 랭킹 정보 요청
            ResWBSelfRank,              // 월드 보스 본인 랭킹 정보

            ReqSetWBRating,             // 월드 보스 게임 종료시 평점 설정 요청
            ResSetWBRating,             // 월드 보스 게임 종료시 평점 설정 응답

            /// <summary>
            /// Like ReqSetInfChlPlayTimes, this purchase request has no matching Res member.
            /// </summary>
            ReqSetWBPlayTimes,          // 월드 보스 추가 구매

            // MallDayLimited

            ReqMallDayLimited,          // 몰 요일별 아이템 제한
            ResMallDayLimited,          // 몰 요일별 아이템 제한

            // 로그
           
            ReqLog,

            // 업적

            ReqAchievement,             // 업적 리스트 요청
            ResAchievement,             // 업적 리스트

            // 활동 보상

            ReqActiveMission,           // 매일 미션 리스트 요청
            ResActiveMission,           // 매일 미션 리스트 

            ReqSpecAchievement,         // 특별 업적 리스트 요청
            ResSpecAchievement,         // 특별 업적 리스트 

            ReqUpdateAchievement,       // 업적 Update 요청
            ResUpdateAchievement,       // 응답

            ReqUpdateMission ,          // 미션 Update 요청
            ResUpdateMission ,          // 응답

            ReqCheckActiveMission,      // 활동보상 (일일 보상 체크)
            ResCheckActiveMission,      // 응답

            ReqCheckMissionComplete ,   // 미션보상 완료 체크 (업적, 특이 미션)
            ResCheckMissionComplete ,   // 응답

            ReqGetMissionReward ,       // 미션보상 요청
            ResGetMissionReward ,       // 응답
            
            // 부가 기능

            ReqGetMemberInfoData ,      // 상대방 정보 요청
            ResGetMemberInfoData ,      // 응답

            ReqChangeNickname,          // 닉네임 변경
            ResChangeNickname,

            // Cash Inbox
            ReqTotalProductID,          // 통합 프로덕트 아이디 정보 요청
            ResTotalProductID,

            /// <summary>
            /// ResCreateBillingOrder has no Req member in front of it. Its sender takes a single
            /// BillingData.
            /// </summary>
            ResCreateBillingOrder,      // 클라이언트 요청한 빌링 정보 생성 요청
            
            /// <summary>
            /// The request and its response carry the same pair of arguments, a result flag and a
            /// BillingData.
            /// </summary>
            ReqUpdateBillingState,      // 빌링 정보 업데이트 요청
            ResUpdateBillingState,      // 업데이트 결과

            // Item    
            ReqGetItemCount,            // 종류별 아이템 갯수 요청
            ResGetItemCount,            // 종류별 아이템 갯수

            // 재도전 보상
            ReqGetPVERewardAgain,       // 재도전 (보상)
            ResGetPVERewardAgain,       // 재도전 (보상)

            // 기존 캐릭 합성
            ReqCharCompose,             // 캐릭 합성 요청
            ResCharCompose,             // 캐릭 합성 결과

            // 동기화
            ReqSyncProperty,            // 현재 PropertyIndex
            ResSyncProperty,            // 동기화 결과

            // 서버 시스템 메시지
            ReqConfirmMsg,              // 시스템 메시지 알림
            ResConfirmMsg,              // 시스템 메시지 알림

            // 계정 연동
            ReqGetBoundAccount,

            ResGetBoundAccount,

            ReqBindAccount,
            ResBindAccount,

            ReqGetBoundMember,
            ResGetBoundMember,

            // 광고
            ReqGetWatchCMCooldown,
            ResGetWatchCMCooldown,
            ReqGetWatchCMReward,
            ResGetWatchCMReward,

            // 공지사항
            ReqAnnounce,
            ResAnnounce,

            // 출석부
            ReqGetSignInCount,
            ResGetSignInCount,
            ReqSignIn,
            ResSignIn,
        }
        /// <summary>
        /// Sends only the troop index. The matching Res call carries that index back with three
        /// character IDs.
        /// </summary>
        public void SendRPCReqTroopInfo(byte index)
        {
            this.SendRPC((int)RPC.ReqTroopInfo, index);
        }
        /// <summary>
        /// Empty by design. A subclass overrides it to act on the request, and its single byte
        /// parameter mirrors what SendRPCReqTroopInfo passes after the ID.
        /// </summary>
        [EntityRPC(ID = (int)RPC.ReqTroopInfo)]
        protected virtual void OnRPCReqTroopInfo(byte index)
        {
        }

        /// <summary>
        /// The troop is fixed at exactly three character slots, char0 to char2, each sent as a
        /// separate ulong rather than an array.
        /// </summary>
        public void SendRPCResTroopInfo(byte index, ulong char0, ulong char1, ulong char2)
        {
            this.SendRPC((int)RPC.ResTroopInfo, index, char0, char1, char2);
        }
        [EntityRPC(ID = (int)RPC.ResTroopInfo)]
        protected virtual void OnRPCResTroopInfo(byte index, ulong char0, ulong char1, ulong char2)
        {
        }

        /// <summary>
        /// Uses the same argument order as SendRPCResTroopInfo: the index first, then the three
        /// character IDs by slot.
        /// </summary>
        public void SendRPCSetTroopInfo(byte index, ulong char0, ulong char1, ulong char2)
        {
            this.SendRPC((int)RPC.SetTroopInfo, index, char0, char1, char2);
        }
        [EntityRPC(ID = (int)RPC.SetTroopInfo)]
        protected virtual void OnRPCSetTroopInfo(byte index, ulong char0, ulong char1, ulong char2)
        {
        }

        /// <summary>
        /// Selects a troop by its byte index, the same type as the CurrentTroopIndex property. This
        /// method itself does not change that property.
        /// </summary>
        public void SendRPCSetCurrentTroop(byte index)
        {
            this.SendRPC((int)RPC.SetCurrentTroop, index);
        }
        [EntityRPC(ID = (int)RPC.SetCurrentTroop)]
        protected virtual void OnRPCSetCurrentTroop(byte index)
        {
        }

        /// <summary>
        /// Asks about one character by ID. The response carries a whole CharInfoData object as a
        /// single argument.
        /// </summary>
        public void SendRPCReqCharInfo(ulong charID)
        {
            this.SendRPC((int)RPC.ReqCharInfo, charID);
        }
        [EntityRPC(ID = (int)RPC.ReqCharInfo)]
        protected virtual void OnRPCReqCharInfo(ulong charID)
        {
        }

        public void SendRPCResCharInfo(CharInfoData data)
        {
            this.SendRPC((int)RPC.ResCharInfo, data);
        }
        [EntityRPC(ID = (int)RPC.ResCharInfo)]
        protected virtual void OnRPCResCharInfo(CharInfoData data)
        {
        }

        /// <summary>
        /// The array form of ReqCharInfo, where the whole ulong[] goes as one argument. Nothing
        /// here checks the array for null or length, so an empty array is sent as it is.
        /// </summary>
        public void SendRPCReqCharInfoArray(ulong[] charIDArray)
        {
            this.SendRPC((int)RPC.ReqCharInfoArray, charIDArray);
        }
        [EntityRPC(ID = (int)RPC.ReqCharInfoArray)]
        protected virtual void OnRPCReqCharInfoArray(ulong[] charIDArray)
        {
        }

        /// <summary>
        /// The reply to the array request, with a CharInfoData[] as its one argument.
        /// </summary>
        public void SendRPCResCharInfoArray(CharInfoData[] dataArray)
        {
            this.SendRPC((int)RPC.ResCharInfoArray, dataArray);
        }
        [EntityRPC(ID = (int)RPC.ResCharInfoArray)]
        protected virtual void OnRPCResCharInfoArray(CharInfoData[] dataArray)
        {
        }

        /// <summary>
        /// Carries just the removed character's ID, with no success flag.
        /// </summary>
        public void SendRPCCharRemoved(ulong charID)
        {
            this.SendRPC((int)RPC.CharRemoved, charID);
        }
        [EntityRPC(ID = (int)RPC.CharRemoved)]
        protected virtual void OnRPCCharRemoved(ulong charID)
        {
        }

        /// <summary>
        /// The ID alone is sent. The matching response returns the IDs as a ulong[].
        /// </summary>
        public void SendRPCReqCharIDArray()
        {
            this.SendRPC((int)RPC.ReqCharIDArray);
        }
        [EntityRPC(ID = (int)RPC.ReqCharIDArray)]
        protected virtual void OnRPCReqCharIDArray()
        {
        }

        public void SendRPCResCharIDArray(ulong[] charIDArray)
        {
            this.SendRPC((int)RPC.ResCharIDArray, charIDArray);
        }
        [EntityRPC(ID = (int)RPC.ResCharIDArray)]
        protected virtual void OnRPCResCharIDArray(ulong[] charIDArray)
        {
        }

        /// <summary>
        /// Sends the two source character IDs in order. ResCharFusion replies with a single new
        /// character ID.
        /// </summary>
        public void SendRPCReqCharFusion(ulong char1, ulong char2)
        {
            this.SendRPC((int)RPC.ReqCharFusion, char1, char2);
        }
        [EntityRPC(ID = (int)RPC.ReqCharFusion)]
        protected virtual void OnRPCReqCharFusion(ulong char1, ulong char2)
        {
        }

        public void SendRPCResCharFusion(ulong newChar)
        {
            this.SendRPC((int)RPC.ResCharFusion, newChar);
        }
        [EntityRPC(ID = (int)RPC.ResCharFusion)]
        protected virtual void OnRPCResCharFusion(ulong newChar)
        {
        }

        /// <summary>
        /// The character-for-character enhance. The target comes first and the consumed character
        /// second.
        /// </summary>
        public void SendRPCReqCharEnhanceByChar(ulong enhanceChar, ulong consumeChar)
        {
            this.SendRPC((int)RPC.ReqCharEnhanceByChar, enhanceChar, consumeChar);
        }
        [EntityRPC(ID = (int)RPC.ReqCharEnhanceByChar)]
        protected virtual void OnRPCReqCharEnhanceByChar(ulong enhanceChar, ulong consumeChar)
        {
        }

        /// <summary>
        /// Has the same shape as the enhance-by-character request, but the second ID names a
        /// material. Both enhance requests share ResCharEnhance as their reply ID.
        /// </summary>
        public void SendRPCReqCharEnhanceByMaterial(ulong enhanceChar, ulong consumeMaterial)
        {
            this.SendRPC((int)RPC.ReqCharEnhanceByMaterial, enhanceChar, consumeMaterial);
        }
        [EntityRPC(ID = (int)RPC.ReqCharEnhanceByMaterial)]
        protected virtual void OnRPCReqCharEnhanceByMaterial(ulong enhanceChar, ulong consumeMaterial)
        {
        }

        /// <summary>
        /// Carries only a success flag, so it does not say which character or which kind of enhance
        /// it answers.
        /// </summary>
        public void SendRPCResCharEnhance(bool succeed)
        {
            this.SendRPC((int)RPC.ResCharEnhance, succeed);
        }
        [EntityRPC(ID = (int)RPC.ResCharEnhance)]
        protected virtual void OnRPCResCharEnhance(bool succeed)
        {
        }

        public void SendRPCReqCharBookInfo()
        {
            this.SendRPC((int)RPC.ReqCharBookInfo);
        }
        [EntityRPC(ID = (int)RPC.ReqCharBookInfo)]
        protected virtual void OnRPCReqCharBookInfo()
        {
        }

        /// <summary>
        /// Sends the whole CharBookInfoTable as one argument.
        /// </summary>
        public void SendRPCResCharBookInfo(CharBookInfoTable charBook)
        {
            this.SendRPC((int)RPC.ResCharBookInfo, charBook);
        }
        [EntityRPC(ID = (int)RPC.ResCharBookInfo)]
        protected virtual void OnRPCResCharBookInfo(CharBookInfoTable charBook)
        {
        }

        /// <summary>
        /// assistFriendID defaults to 0 and is always sent, so the three-parameter handler receives
        /// 0 when the caller gives no friend. All three values go in the order levelID, gamePoint,
        /// assistFriendID.
        /// </summary>
        public void SendRPCReqStartLevel(int levelID, ulong gamePoint, ulong assistFriendID = 0)
        {
            this.SendRPC((int)RPC.ReqStartLevel, levelID, gamePoint, assistFriendID);
        }
        [EntityRPC(ID = (int)RPC.ReqStartLevel)]
        protected virtual void OnRPCReqStartLevel(int levelID, ulong gamePoint, ulong assistFriendID)
        {
        }

        /// <summary>
        /// Sends an ok flag and then two bonus flags in the order gold, exp.
        /// </summary>
        public void SendRPCResStartLevel(bool ok, bool beGoldBonus, bool beExpBonus)
        {
            this.SendRPC((int)RPC.ResStartLevel, ok, beGoldBonus, beExpBonus);
        }
        [EntityRPC(ID = (int)RPC.ResStartLevel)]
        protected virtual void OnRPCResStartLevel(bool ok, bool beGoldBonus, bool beExpBonus)
        {
        }

        /// <summary>
        /// Sends the clear flag, then character experience and points as ulong values.
        /// </summary>
        public void SendRPCReqEndLevel(bool levelCleared, ulong charExp, ulong point)
        {
            this.SendRPC((int)RPC.ReqEndLevel, levelCleared, charExp, point);
        }
        [EntityRPC(ID = (int)RPC.ReqEndLevel)]
        protected virtual void OnRPCReqEndLevel(bool levelCleared, ulong charExp, ulong point)
        {
        }

        /// <summary>
        /// Sends four arguments in order: ok, one LootInfoData, an array of remaining items, and
        /// the elapsed game time as a TimeSpan.
        /// </summary>
        public void SendRPCResEndLevel(bool ok, LootInfoData lootInfo, LootInfoData[] remainItems, TimeSpan gameTime)
        {
            this.SendRPC((int)RPC.ResEndLevel, ok, lootInfo, remainItems, gameTime);
        }
        [EntityRPC(ID = (int)RPC.ResEndLevel)]
        protected virtual void OnRPCResEndLevel(bool ok, LootInfoData lootInfo, LootInfoData[] remainItems, TimeSpan gameTime)
        {
        }

        public void SendRPCReqPrepareLevelBuff()
        {
            this.SendRPC((int)RPC.ReqPrepareLevelBuff);
        }
        [EntityRPC(ID = (int)RPC.ReqPrepareLevelBuff)]
        protected virtual void OnRPCReqPrepareLevelBuff()
        {
        }

        /// <summary>
        /// Replies with one uint item index.
        /// </summary>
        public void SendRPCResPrepareLevelBuff(uint itemIndex)
        {
            this.SendRPC((int)RPC.ResPrepareLevelBuff, itemIndex);
        }
        [EntityRPC(ID = (int)RPC.ResPrepareLevelBuff)]
        protected virtual void OnRPCResPrepareLevelBuff(uint itemIndex)
        {
        }

        /// <summary>
        /// Despite its name, this sends ID ResLevelInfoArray with the level data array and an int[]
        /// of enter levels. The single-level reply is SendRPCResLevelInfoByID.
        /// </summary>
        public void SendRPCResLevelInfo(LevelInfoData[] data, int[] enterLevels)
        {
            this.SendRPC((int)RPC.ResLevelInfoArray, data, enterLevels);
        }
        [EntityRPC(ID = (int)RPC.ResLevelInfoArray)]
        protected virtual void OnRPCResLevelInfo(LevelInfoData[] data, int[] enterLevels)
        {
        }

        /// <summary>
        /// Sends ID ReqLevelInfoArray with no arguments.
        /// </summary>
        public void SendRPCReqLevelInfo()
        {
            this.SendRPC((int)RPC.ReqLevelInfoArray);
        }
        [EntityRPC(ID = (int)RPC.ReqLevelInfoArray)]
        protected virtual void OnRPCReqLevelInfo()
        {
        }

        /// <summary>
        /// Sends ID ResLevelInfo with a single LevelInfoData.
        /// </summary>
        public void SendRPCResLevelInfoByID(LevelInfoData data)
        {
            this.SendRPC((int)RPC.ResLevelInfo, data);
        }
        [EntityRPC(ID = (int)RPC.ResLevelInfo)]
        protected virtual void OnRPCResLevelInfoByID(LevelInfoData data)
        {
        }

        /// <summary>
        /// Sends ID ReqLevelInfo with one level ID.
        /// </summary>
        public void SendRPCReqLevelInfoByID(int levelID)
        {
            this.SendRPC((int)RPC.ReqLevelInfo, levelID);
        }
        [EntityRPC(ID = (int)RPC.ReqLevelInfo)]
        protected virtual void OnRPCReqLevelInfoByID(int levelID)
        {
        }

        public void SendRPCReqBuyItemMall(int itemMallID)
        {
            this.SendRPC((int)RPC.ReqBuyItemMall, itemMallID);
        }
        [EntityRPC(ID = (int)RPC.ReqBuyItemMall)]
        protected virtual void OnRPCReqBuyItemMall(int itemMallID)
        {
        }

        /// <summary>
        /// Sends an ok flag and then the granted items as a LootInfoData array.
        /// </summary>
        public void SendRPCResBuyItemMall(bool ok, LootInfoData[] data)
        {
            this.SendRPC((int)RPC.ResBuyItemMall, ok, data);
        }
        [EntityRPC(ID = (int)RPC.ResBuyItemMall)]
        protected virtual void OnRPCResBuyItemMall(bool ok, LootInfoData[] data)
        {
        }

        public void SendRPCReqItemInfo()
        {
            this.SendRPC((int)RPC.ReqItemInfo);
        }
        [EntityRPC(ID = (int)RPC.ReqItemInfo)]
        protected virtual void OnRPCReqItemInfo()
        {
        }

        public void SendRPCResItemInfo(ItemInfoData[] data)
        {
            this.SendRPC((int)RPC.ResItemInfo, data);
        }
        [EntityRPC(ID = (int)RPC.ResItemInfo)]
        protected virtual void OnRPCResItemInfo(ItemInfoData[] data)
        {
        }

        /// <summary>
        /// Sends the level ID and then a count, both as int.
        /// </summary>
        public void SendRPCReqPassLevelTicket(int levelID, int count)
        {
            this.SendRPC((int)RPC.ReqPassLevelTicket, levelID, count);
        }
        [EntityRPC(ID = (int)RPC.ReqPassLevelTicket)]
        protected virtual void OnRPCReqPassLevelTicket(int levelID, int count)
        {
        }

        /// <summary>
        /// Replies with a LootInfoData array and no separate success flag.
        /// </summary>
        public void SendRPCResPassLevelTicket(LootInfoData[] result)
        {
            this.SendRPC((int)RPC.ResPassLevelTicket, result);
        }
        [EntityRPC(ID = (int)RPC.ResPassLevelTicket)]
        protected virtual void OnRPCResPassLevelTicket(LootInfoData[] result)
        {
        }

        public void SendRPCReqGetEventFlag()
        {
            this.SendRPC((int)RPC.ReqGetEventFlag);
        }
        [EntityRPC(ID = (int)RPC.ReqGetEventFlag)]
        protected virtual void OnRPCReqGetEventFlag()
        {
        }

        /// <summary>
        /// The flags travel as a bool[]. The save request below uses the same type.
        /// </summary>
        public void SendRPCResGetEventFlag(bool[] flags)
        {
            this.SendRPC((int)RPC.ResGetEventFlag, flags);
        }
        [EntityRPC(ID = (int)RPC.ResGetEventFlag)]
        protected virtual void OnRPCResGetEventFlag(bool[] flags)
        {
        }

        /// <summary>
        /// Sends the whole flag array in one argument. Nothing here checks its length.
        /// </summary>
        public void SendRPCReqSaveEventFlag(bool[] flags)
        {
            this.SendRPC((int)RPC.ReqSaveEventFlag, flags);
        }
        [EntityRPC(ID = (int)RPC.ReqSaveEventFlag)]
        protected virtual void OnRPCReqSaveEventFlag(bool[] flags)
        {
        }

        public void SendRPCReqCurrentTime()
        {
            this.SendRPC((int)RPC.ReqCurrentTime);
        }
        [EntityRPC(ID = (int)RPC.ReqCurrentTime)]
        protected virtual void OnRPCReqCurrentTime()
        {
        }

        /// <summary>
        /// The time goes as a CustomDateTime rather than a System.DateTime.
        /// </summary>
        public void SendRPCResCurrentTime(CustomDateTime curTime)
        {
            this.SendRPC((int)RPC.ResCurrentTime, curTime);
        }
        [EntityRPC(ID = (int)RPC.ResCurrentTime)]
        protected virtual void OnRPCResCurrentTime(CustomDateTime curTime)
        {
        }

        public void SendRPCReqFriendRecommend()
        {
            this.SendRPC((int)RPC.ReqFriendRecommend);
        }
        [EntityRPC(ID = (int)RPC.ReqFriendRecommend)]
        protected virtual void OnRPCReqFriendRecommend()
        {
        }

        /// <summary>
        /// Replies with an array of recommended players.
        /// </summary>
        public void SendRPCResFriendRecommend(RecommendPlayerInfoData[] playerArray)
        {
            this.SendRPC((int)RPC.ResFriendRecommend, playerArray);
        }
        [EntityRPC(ID = (int)RPC.ResFriendRecommend)]
        protected virtual void OnRPCResFriendRecommend(RecommendPlayerInfoData[] playerArray)
        {
        }

        /// <summary>
        /// Sends the target member ID. The response echoes that ID with a result flag.
        /// </summary>
        public void SendRPCReqFriendInvite(ulong friendID)
        {
            this.SendRPC((int)RPC.ReqFriendInvite, friendID);
        }
        [EntityRPC(ID = (int)RPC.ReqFriendInvite)]
        protected virtual void OnRPCReqFriendInvite(ulong friendID)
        {
        }

        /// <summary>
        /// Puts the result first and then the friend ID, so each reply names the friend it
        /// concerns.
        /// </summary>
        public void SendRPCResFriendInvite(bool result, ulong friendID)
        {
            this.SendRPC((int)RPC.ResFriendInvite, result, friendID);
        }
        [EntityRPC(ID = (int)RPC.ResFriendInvite)]
        protected virtual void OnRPCResFriendInvite(bool result, ulong friendID)
        {
        }

        public void SendRPCReqFriendList()
        {
            this.SendRPC((int)RPC.ReqFriendList);
        }
        [EntityRPC(ID = (int)RPC.ReqFriendList)]
        protected virtual void OnRPCReqFriendList()
        {
        }

        /// <summary>
        /// Returns the full friend list as one FriendInfoData array.
        /// </summary>
        public void SendRPCResFriendList(FriendInfoData[] friendArray)
        {
            this.SendRPC((int)RPC.ResFriendList, friendArray);
        }
        [EntityRPC(ID = (int)RPC.ResFriendList)]
        protected virtual void OnRPCResFriendList(FriendInfoData[] friendArray)
        {
        }

        public void SendRPCReqFriendAccept(ulong friendID)
        {
            this.SendRPC((int)RPC.ReqFriendAccept, friendID);
        }
        [EntityRPC(ID = (int)RPC.ReqFriendAccept)]
        protected virtual void OnRPCReqFriendAccept(ulong friendID)
        {
        }

        /// <summary>
        /// Uses the same result-then-friendID layout as the invite and delete responses.
        /// </summary>
        public void SendRPCResFriendAccept(bool result, ulong friendID)
        {
            this.SendRPC((int)RPC.ResFriendAccept, result, friendID);
        }
        [EntityRPC(ID = (int)RPC.ResFriendAccept)]
        protected virtual void OnRPCResFriendAccept(bool result, ulong friendID)
        {
        }

        public void SendRPCReqFriendDelete(ulong friendID)
        {
            this.SendRPC((int)RPC.ReqFriendDelete, friendID);
        }
        [EntityRPC(ID = (int)RPC.ReqFriendDelete)]
        protected virtual void OnRPCReqFriendDelete(ulong friendID)
        {
        }

        /// <summary>
        /// Uses the same result-then-friendID layout as the invite and accept responses.
        /// </summary>
        public void SendRPCResFriendDelete(bool result, ulong friendID)
        {
            this.SendRPC((int)RPC.ResFriendDelete, result, friendID);
        }
        [EntityRPC(ID = (int)RPC.ResFriendDelete)]
        protected virtual void OnRPCResFriendDelete(bool result, ulong friendID)
        {
        }

        /// <summary>
        /// The member ID names whose PvP info is asked for.
        /// </summary>
        public void SendRPCReqPvPInfo(ulong memberID)
        {
            this.SendRPC((int)RPC.ReqPvPInfo, memberID);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPInfo)]
        protected virtual void OnRPCReqPvPInfo(ulong memberID)
        {
        }

        /// <summary>
        /// Sends the PvP summary and then an array of that member's character info.
        /// </summary>
        public void SendRPCResPvPInfo(PvPInfoData pvpInfo, CharInfoData[] charInfo)
        {
            this.SendRPC((int)RPC.ResPvPInfo, pvpInfo, charInfo);
        }
        [EntityRPC(ID = (int)RPC.ResPvPInfo)]
        protected virtual void OnRPCResPvPInfo(PvPInfoData pvpInfo, CharInfoData[] charInfo)
        {
        }

        public void SendRPCReqPvPOpponent()
        {
            this.SendRPC((int)RPC.ReqPvPOpponent);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPOpponent)]
        protected virtual void OnRPCReqPvPOpponent()
        {
        }

        /// <summary>
        /// Sends exactly three opponents as separate arguments, data0 to data2, not as an array.
        /// </summary>
        public void SendRPCResPvPOpponent(PvPInfoData data0, PvPInfoData data1, PvPInfoData data2)
        {
            this.SendRPC((int)RPC.ResPvPOpponent, data0, data1, data2);
        }
        [EntityRPC(ID = (int)RPC.ResPvPOpponent)]
        protected virtual void OnRPCResPvPOpponent(PvPInfoData data0, PvPInfoData data1, PvPInfoData data2)
        {
        }

        /// <summary>
        /// Sends in order the rank-challenge flag, the opponent's member ID and the map level ID.
        /// </summary>
        public void SendRPCReqPvPStart(bool beRankChallenge, ulong opponentMemberID, int mapLevelID)
        {
            this.SendRPC((int)RPC.ReqPvPStart, beRankChallenge, opponentMemberID, mapLevelID);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPStart)]
        protected virtual void OnRPCReqPvPStart(bool beRankChallenge, ulong opponentMemberID, int mapLevelID)
        {
        }

        /// <summary>
        /// Pairs a success flag with an error message string.
        /// </summary>
        public void SendRPCResPvPStart(bool success, string errMsg)
        {
            this.SendRPC((int)RPC.ResPvPStart, success, errMsg);
        }
        [EntityRPC(ID = (int)RPC.ResPvPStart)]
        protected virtual void OnRPCResPvPStart(bool success, string errMsg)
        {
        }

        /// <summary>
        /// Carries only the win flag.
        /// </summary>
        public void SendRPCReqPvPEnd(bool win)
        {
            this.SendRPC((int)RPC.ReqPvPEnd, win);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPEnd)]
        protected virtual void OnRPCReqPvPEnd(bool win)
        {
        }

        /// <summary>
        /// Adds the resulting PvPInfoData after the success flag and error message.
        /// </summary>
        public void SendRPCResPvPEnd(bool success, string errMsg, PvPInfoData data)
        {
            this.SendRPC((int)RPC.ResPvPEnd, success, errMsg, data);
        }
        [EntityRPC(ID = (int)RPC.ResPvPEnd)]
        protected virtual void OnRPCResPvPEnd(bool success, string errMsg, PvPInfoData data)
        {
        }

        /// <summary>
        /// sortType is a PvPSortEnum value sent as a raw byte.
        /// </summary>
        public void SendRPCReqPvPRanking(byte sortType)
        {
            this.SendRPC((int)RPC.ReqPvPRanking, sortType);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPRanking)]
        protected virtual void OnRPCReqPvPRanking(byte sortType)
        {
        }

        public void SendRPCResPvPRanking(PvPInfoData[] dataArr)
        {
            this.SendRPC((int)RPC.ResPvPRanking, dataArr);
        }
        [EntityRPC(ID = (int)RPC.ResPvPRanking)]
        protected virtual void OnRPCResPvPRanking(PvPInfoData[] dataArr)
        {
        }

        /// <summary>
        /// Takes the same byte sort type as the ranking request and is answered with a PvPInfoData
        /// array.
        /// </summary>
        public void SendRPCReqPvPSelfRank(byte sortType)
        {
            this.SendRPC((int)RPC.ReqPvPSelfRank, sortType);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPSelfRank)]
        protected virtual void OnRPCReqPvPSelfRank(byte sortType)
        {
        }

        public void SendRPCResPvPSelfRank(PvPInfoData[] dataArr)
        {
            this.SendRPC((int)RPC.ResPvPSelfRank, dataArr);
        }
        [EntityRPC(ID = (int)RPC.ResPvPSelfRank)]
        protected virtual void OnRPCResPvPSelfRank(PvPInfoData[] dataArr)
        {
        }


        public void SendRPCReqPvPRecord()
        {
            this.SendRPC((int)RPC.ReqPvPRecord);
        }

        [EntityRPC(ID = (int)RPC.ReqPvPRecord)]
        protected virtual void OnRPCReqPvPRecord()
        {
        }

        /// <summary>
        /// Replies with the records as one PvPRecordData array.
        /// </summary>
        public void SendRPCResPvPRecord(PvPRecordData[] data)
        {
            this.SendRPC((int)RPC.ResPvPRecord, data);
        }

        [EntityRPC(ID = (int)RPC.ResPvPRecord)]
        protected virtual void OnRPCResPvPRecord(PvPRecordData[] data)
        {
        }


        /// <summary>
        /// The flag chooses whether a ticket is used for the cooldown reset.
        /// </summary>
        public void SendRPCReqPvPRestCDTime(bool beUseTicket)
        {
            this.SendRPC((int)RPC.ReqPvPRestCDTime, beUseTicket);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPRestCDTime)]
        protected virtual void OnRPCReqPvPRestCDTime(bool beUseTicket)
        {
        }

        /// <summary>
        /// Named without RPC, but it sends ReqPvPAddPlayTime like the others, and
        /// OnRPCReqPvPAddPlayTime handles it.
        /// </summary>
        public void SendReqPvPAddPlayTime(bool beUseTicket)
        {
            this.SendRPC((int)RPC.ReqPvPAddPlayTime, beUseTicket);
        }
        [EntityRPC(ID = (int)RPC.ReqPvPAddPlayTime)]
        protected virtual void OnRPCReqPvPAddPlayTime(bool beUseTicket)
        {
        }

        /// <summary>
        /// Sends a troop index as a byte, the same type used by the lobby troop calls.
        /// </summary>
        public void SendRPCReqSetPvPTroop(byte index)
        {
            this.SendRPC((int)RPC.ReqSetPvPTroop, index);
        }

        [EntityRPC(ID = (int)RPC.ReqSetPvPTroop)]
        protected virtual void OnRPCReqSetPvPTroop(byte index)
        {
        }

        public void SendRPCResSetPvPTroop(bool ok)
        {
            this.SendRPC((int)RPC.ResSetPvPTroop, ok);
        }

        [EntityRPC(ID = (int)RPC.ResSetPvPTroop)]
        protected virtual void OnRPCResSetPvPTroop(bool ok)
        {
        }

        public void SendRPCReqGetPvPTroop()
        {
            this.SendRPC((int)RPC.ReqGetPvPTroop);
        }

        [EntityRPC(ID = (int)RPC.ReqGetPvPTroop)]
        protected virtual void OnRPCReqGetPvPTroop()
        {
        }

        /// <summary>
        /// Sends ok followed by the troop index.
        /// </summary>
        public void SendRPCResGetPvPTroop(bool ok, byte index)
        {
            this.SendRPC((int)RPC.ResGetPvPTroop, ok, index);
        }

        [EntityRPC(ID = (int)RPC.ResGetPvPTroop)]
        protected virtual void OnRPCResGetPvPTroop(bool ok, byte index)
        {
        }

        public void SendRPCReqPvPSeasonInfo()
        {
            this.SendRPC((int)RPC.ReqPvPSeasonInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqPvPSeasonInfo)]
        protected virtual void OnRPCReqPvPSeasonInfo()
        {
        }

        /// <summary>
        /// Sends the previous season's winner, then the best streak count as a uint, then that
        /// streak holder's name.
        /// </summary>
        public void SendRPCResPvPSeasonInfo(SeasonWinnerData prevSeasonWinner, uint bestStreakWinTimes, string bestStreakWinnerName)
        {
            this.SendRPC((int)RPC.ResPvPSeasonInfo, prevSeasonWinner, bestStreakWinTimes, bestStreakWinnerName);
        }

        [EntityRPC(ID = (int)RPC.ResPvPSeasonInfo)]
        protected virtual void OnRPCResPvPSeasonInfo(SeasonWinnerData prevSeasonWinner, uint bestStreakWinTimes, string bestStreakWinnerName)
        {
        }


        /// <summary>
        /// Sends two arrays as separate arguments. Nothing here checks that their lengths match.
        /// The handler for ID ReqSetCharAIType is OnRPCSetCharAIType.
        /// </summary>
        public void SendSetCharAIType(ulong[] charIDs, byte[] AITypes)
        {
            this.SendRPC((int)RPC.ReqSetCharAIType, charIDs, AITypes);
        }
        [EntityRPC(ID = (int)RPC.ReqSetCharAIType)]
        protected virtual void OnRPCSetCharAIType(ulong[] charIDs, byte[] AITypes)
        {
        }

        public void SendRPCReqMailBoxInfo()
        {
            this.SendRPC((int)RPC.ReqMailBoxInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqMailBoxInfo)]
        protected virtual void OnRPCReqMailBoxInfo()
        {
        }

        /// <summary>
        /// Replies with the mailbox contents as one MailItemData array.
        /// </summary>
        public void SendRPCResMailBoxInfo(MailItemData[] data)
        {
            this.SendRPC((int)RPC.ResMailBoxInfo, data);
        }

        [EntityRPC(ID = (int)RPC.ResMailBoxInfo)]
        protected virtual void OnRPCResMailBoxInfo(MailItemData[] data)
        {
        }

        /// <summary>
        /// Identifies the mail by its row ID.
        /// </summary>
        public void SendRPCReqRecieveMailItem(ulong rowID)
        {
            this.SendRPC((int)RPC.ReqRecieveMailItem, rowID);
        }

        [EntityRPC(ID = (int)RPC.ReqRecieveMailItem)]
        protected virtual void OnRPCReqRecieveMailItem(ulong rowID)
        {
        }

        /// <summary>
        /// Sends a success flag and then two MailItemData values named from and to.
        /// </summary>
        public void SendRPCResRecieveMailItem(bool success, MailItemData from, MailItemData to)
        {
            this.SendRPC((int)RPC.ResRecieveMailItem, success, from, to);
        }

        [EntityRPC(ID = (int)RPC.ResRecieveMailItem)]
        protected virtual void OnRPCResRecieveMailItem(bool success, MailItemData from, MailItemData to)
        {
        }

        public void SendRPCReqRecieveAllMailItem()
        {
            this.SendRPC((int)RPC.ReqRecieveAllMailItem);
        }

        [EntityRPC(ID = (int)RPC.ReqRecieveAllMailItem)]
        protected virtual void OnRPCReqRecieveAllMailItem()
        {
        }

        /// <summary>
        /// Replies with an array and no success flag.
        /// </summary>
        public void SendRPCResRecieveAllMailItem(MailItemData[] data)
        {
            this.SendRPC((int)RPC.ResRecieveAllMailItem, data);
        }

        [EntityRPC(ID = (int)RPC.ResRecieveAllMailItem)]
        protected virtual void OnRPCResRecieveAllMailItem(MailItemData[] data)
        {
        }

        public void SendRPCReqRecieveMailCount()
        {
            this.SendRPC((int)RPC.ReqRecieveMailCount);
        }

        [EntityRPC(ID = (int)RPC.ReqRecieveMailCount)]
        protected virtual void OnRPCReqRecieveMailCount()
        {
        }

        /// <summary>
        /// Replies with the count as an int.
        /// </summary>
        public void SendRPCResRecieveMailCount(int mailCount)
        {
            this.SendRPC((int)RPC.ResRecieveMailCount, mailCount);
        }

        [EntityRPC(ID = (int)RPC.ResRecieveMailCount)]
        protected virtual void OnRPCResRecieveMailCount(int mailCount)
        {
        }

        /// <summary>
        /// Sends the level ID and game points, the first two arguments of ReqStartLevel, without
        /// the assist friend.
        /// </summary>
        public void SendRPCReqStartInfChl(int levelID, ulong gamePoint)
        {
            this.SendRPC((int)RPC.ReqStartInfChl, levelID, gamePoint);
        }

        [EntityRPC(ID = (int)RPC.ReqStartInfChl)]
        protected virtual void OnRPCReqStartInfChl(int levelID, ulong gamePoint)
        {
        }

        public void SendRPCResStartInfChl(bool success)
        {
            this.SendRPC((int)RPC.ResStartInfChl, success);
        }

        [EntityRPC(ID = (int)RPC.ResStartInfChl)]
        protected virtual void OnRPCResStartInfChl(bool success)
        {
        }

        /// <summary>
        /// Sends only the wave number reached.
        /// </summary>
        public void SendRPCReqEndInfChl(int wave)
        {
            this.SendRPC((int)RPC.ReqEndInfChl, wave);
        }

        [EntityRPC(ID = (int)RPC.ReqEndInfChl)]
        protected virtual void OnRPCReqEndInfChl(int wave)
        {
        }

        /// <summary>
        /// Sends success and the elapsed game time as a TimeSpan.
        /// </summary>
        public void SendRPCResEndInfChl(bool success, TimeSpan gameTime)
        {
            this.SendRPC((int)RPC.ResEndInfChl, success, gameTime);
        }

        [EntityRPC(ID = (int)RPC.ResEndInfChl)]
        protected virtual void OnRPCResEndInfChl(bool success, TimeSpan gameTime)
        {
        }

        /// <summary>
        /// Sends a wave number like ReqEndInfChl but uses its own ID. Its reply carries a level ID
        /// and the wave.
        /// </summary>
        public void SendRPCReqEndWaveInfChl(int wave)
        {
            this.SendRPC((int)RPC.ReqEndWaveInfChl, wave);
        }

        [EntityRPC(ID = (int)RPC.ReqEndWaveInfChl)]
        protected virtual void OnRPCReqEndWaveInfChl(int wave)
        {
        }

        public void SendRPCResEndWaveInfChl(int levelID,int wave)
        {
            this.SendRPC((int)RPC.ResEndWaveInfChl, levelID, wave);
        }

        [EntityRPC(ID = (int)RPC.ResEndWaveInfChl)]
        protected virtual void OnRPCResEndWaveInfChl(int levelID,int wave)
        {
        }


        public void SendRPCReqInfChlInfo()
        {
            this.SendRPC((int)RPC.ReqInfChlInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqInfChlInfo)]
        protected virtual void OnRPCReqInfChlInfo()
        {
        }

        /// <summary>
        /// Sends the level info array together with an int[] of playable levels.
        /// </summary>
        public void SendRPCResInfChlInfo(InfChlLevelInfoData[] data, int[] canPlayLevels)
        {
            this.SendRPC((int)RPC.ResInfChlInfo, data, canPlayLevels);
        }

        [EntityRPC(ID = (int)RPC.ResInfChlInfo)]
        protected virtual void OnRPCResInfChlInfo(InfChlLevelInfoData[] data, int[] canPlayLevels)
        {
        }

        /// <summary>
        /// Sends only an int count.
        /// </summary>
        public void SendRPCReqSetInfChlPlayTimes(int times)
        {
            this.SendRPC((int)RPC.ReqSetInfChlPlayTimes, times);
        }

        [EntityRPC(ID = (int)RPC.ReqSetInfChlPlayTimes)]
        protected virtual void OnRPCReqSetInfChlPlayTimes(int times)
        {
        }

        /// <summary>
        /// Names the level to reset by ID.
        /// </summary>
        public void SendRPCReqResetInfChl(int levelID)
        {
            this.SendRPC((int)RPC.ReqResetInfChl, levelID);
        }

        [EntityRPC(ID = (int)RPC.ReqResetInfChl)]
        protected virtual void OnRPCReqResetInfChl(int levelID)
        {
        }

        // 캐릭터 육성

        public void SendRPCReqUpgradeChar(ulong mainChar, ulong[] materialChars)
        {
            // Sends the main character ID followed by a ulong[] of material characters.
            this.SendRPC((int)RPC.ReqUpgradeChar, mainChar, materialChars);
        }

        [EntityRPC(ID = (int)RPC.ReqUpgradeChar)]
        protected virtual void OnRPCReqUpgradeChar(ulong mainChar, ulong[] materialChars)
        {
        }

        public void SendRPCResUpgradeChar(bool success, bool bePerfect, CharInfoData mainChar)
        {
            // The reply holds a success flag, a perfect flag and the updated main character's full
            // info.
            this.SendRPC((int)RPC.ResUpgradeChar, success, bePerfect, mainChar);
        }

        [EntityRPC(ID = (int)RPC.ResUpgradeChar)]
        protected virtual void OnRPCResUpgradeChar(bool success, bool bePerfect, CharInfoData mainChar)
        {
        }

        public void SendRPCReqEvolveChar(ulong charID)
        {
            // Names one character by ID.
            this.SendRPC((int)RPC.ReqEvolveChar, charID);
        }

        [EntityRPC(ID = (int)RPC.ReqEvolveChar)]
        protected virtual void OnRPCReqEvolveChar(ulong charID)
        {
        }

        public void SendRPCResEvolveChar(bool success, CharInfoData charInfo, byte[] modifyTroops)
        {
            // Adds a byte[] of troop numbers after the result and character info. byte is the type
            // used for troop indexes elsewhere in this class.
            this.SendRPC((int)RPC.ResEvolveChar, success, charInfo, modifyTroops);
        }

        [EntityRPC(ID = (int)RPC.ResEvolveChar)]
        protected virtual void OnRPCResEvolveChar(bool success, CharInfoData charInfo, byte[] modifyTroops)
        {
        }

        // 장비

        public void SendRPCReqEquipInfo()
        {
            // Sends the ID alone. The reply is an EquipInfoData array.
            this.SendRPC((int)RPC.ReqEquipInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqEquipInfo)]
        protected virtual void OnRPCReqEquipInfo()
        {
        }

        public void SendRPCResEquipInfo(EquipInfoData[] info)
        {
            this.SendRPC((int)RPC.ResEquipInfo, info);
        }

        [EntityRPC(ID = (int)RPC.ResEquipInfo)]
        protected virtual void OnRPCResEquipInfo(EquipInfoData[] info)
        {
        }

        public void SendRPCReqEquipMount(ulong charID, ulong equipID)
        {
            // Sends the character ID first and the equipment ID second.
            this.SendRPC((int)RPC.ReqEquipMount, charID, equipID);
        }

        [EntityRPC(ID = (int)RPC.ReqEquipMount)]
        protected virtual void OnRPCReqEquipMount(ulong charID, ulong equipID)
        {
        }

        public void SendRPCResEquipMount(CharInfoData charInfo)
        {
            // Replies with the updated character info only, with no separate success flag.
            this.SendRPC((int)RPC.ResEquipMount, charInfo);
        }

        [EntityRPC(ID = (int)RPC.ResEquipMount)]
        protected virtual void OnRPCResEquipMount(CharInfoData charInfo)
        {
        }

        // 몰포인트 사용

        public void SendRPCReqRevival(ulong mallPoint)
        {
            // Sends the mall point amount as a ulong. ResRevival replies with only a flag.
            this.SendRPC((int)RPC.ReqRevival, mallPoint);
        }

        [EntityRPC(ID = (int)RPC.ReqRevival)]
        protected virtual void OnRPCReqRevival(ulong mallPoint)
        {
        }

        public void SendRPCResRevival(bool success)
        {
            this.SendRPC((int)RPC.ResRevival, success);
        }

        [EntityRPC(ID = (int)RPC.ResRevival)]
        protected virtual void OnRPCResRevival(bool success)
        {
        }

        public void SendRPCReqSell(int itemType, ulong uid)
        {
            // Sends the item type as an int and the unique ID. The reply echoes both, along with a
            // success flag and a uint type ID.
            this.SendRPC((int)RPC.ReqSell, itemType, uid);
        }

        [EntityRPC(ID = (int)RPC.ReqSell)]
        protected virtual void OnRPCReqSell(int itemType, ulong uid)
        {
        }

        public void SendRPCResConsumeItem(bool success, int itemType, ulong uid, uint typeID)
        {
            // The argument order is success, itemType, uid, typeID.
            this.SendRPC((int)RPC.ResConsumeItem, success, itemType, uid, typeID);
        }

        [EntityRPC(ID = (int)RPC.ResConsumeItem)]
        protected virtual void OnRPCResConsumeItem(bool success, int itemType, ulong uid, uint typeID)
        {
        }

        // World boss

        public void SendRPCReqStartWorldBoss(ulong roundID, ulong gamePoint, int mapLevelID)
        {
            // The round ID comes first, then game points, then the map level.
            this.SendRPC((int)RPC.ReqStartWorldBoss, roundID, gamePoint, mapLevelID);
        }

        [EntityRPC(ID = (int)RPC.ReqStartWorldBoss)]
        protected virtual void OnRPCReqStartWorldBoss(ulong roundID, ulong gamePoint, int mapLevelID)
        {
        }

        public void SendRPCResStartWorldBoss(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP)
        {
            // Sends five arguments in order: roundID, success, errMsg, beFinished, curBossHP.
            this.SendRPC((int)RPC.ResStartWorldBoss, roundID, success, errMsg, beFinished, curBossHP);
        }

        [EntityRPC(ID = (int)RPC.ResStartWorldBoss)]
        protected virtual void OnRPCResStartWorldBoss(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP)
        {
        }

        public void SendRPCReqEndWorldBoss(ulong roundID, int rating)
        {
            // Sends the round and an int rating. ReqSetWBRating below sends the same two values
            // under its own ID.
            this.SendRPC((int)RPC.ReqEndWorldBoss, roundID, rating);
        }

        [EntityRPC(ID = (int)RPC.ReqEndWorldBoss)]
        protected virtual void OnRPCReqEndWorldBoss(ulong roundID, int rating)
        {
        }

        public void SendRPCResEndWorldBoss(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP, int realDamage, bool lastHit)
        {
            // Sends seven arguments. They extend the start response with realDamage and lastHit
            // after curBossHP.
            this.SendRPC((int)RPC.ResEndWorldBoss, roundID, success, errMsg, beFinished, curBossHP, realDamage, lastHit);
        }

        [EntityRPC(ID = (int)RPC.ResEndWorldBoss)]
        protected virtual void OnRPCResEndWorldBoss(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP, int realDamage, bool lastHit)
        {
        }

        public void SendRPCReqWorldBossInfo()
        {
            this.SendRPC((int)RPC.ReqWorldBossInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqWorldBossInfo)]
        protected virtual void OnRPCReqWorldBossInfo()
        {
        }

        public void SendRPCResWorldBossInfo(WBInfoData wbData)
        {
            this.SendRPC((int)RPC.ResWorldBossInfo, wbData);
        }

        [EntityRPC(ID = (int)RPC.ResWorldBossInfo)]
        protected virtual void OnRPCResWorldBossInfo(WBInfoData wbData)
        {
        }

        /// <summary>
        /// Asks about a specific round. ReqCurWBPlayerInfo below takes no round ID.
        /// </summary>
        public void SendRPCReqWBPlayerInfo(ulong roundID)
        {
            this.SendRPC((int)RPC.ReqWBPlayerInfo, roundID);
        }

        [EntityRPC(ID = (int)RPC.ReqWBPlayerInfo)]
        protected virtual void OnRPCReqWBPlayerInfo(ulong roundID)
        {
        }

        public void SendRPCResWBPlayerInfo(WBPlayerInfoData wbPlayerData)
        {
            this.SendRPC((int)RPC.ResWBPlayerInfo, wbPlayerData);
        }

        [EntityRPC(ID = (int)RPC.ResWBPlayerInfo)]
        protected virtual void OnRPCResWBPlayerInfo(WBPlayerInfoData wbPlayerData)
        {
        }


        public void SendRPCReqCurWBPlayerInfo()
        {
            this.SendRPC((int)RPC.ReqCurWBPlayerInfo);
        }

        [EntityRPC(ID = (int)RPC.ReqCurWBPlayerInfo)]
        protected virtual void OnRPCReqCurWBPlayerInfo()
        {
        }

        /// <summary>
        /// Uses the same WBPlayerInfoData argument as ResWBPlayerInfo under a different ID.
        /// </summary>
        public void SendRPCResCurWBPlayerInfo(WBPlayerInfoData wbPlayerData)
        {
            this.SendRPC((int)RPC.ResCurWBPlayerInfo, wbPlayerData);
        }

        [EntityRPC(ID = (int)RPC.ResCurWBPlayerInfo)]
        protected virtual void OnRPCResCurWBPlayerInfo(WBPlayerInfoData wbPlayerData)
        {
        }

        public void SendRPCReqWBTopRank()
        {
            this.SendRPC((int)RPC.ReqWBTopRank);
        }

        [EntityRPC(ID = (int)RPC.ReqWBTopRank)]
        protected virtual void OnRPCReqWBTopRank()
        {
        }

        /// <summary>
        /// Sends a whole array of player entries as one argument.
        /// </summary>
        public void SendRPCResWBTopRank(WBPlayerInfoData[] wbPlayerInfos)
        {
            this.SendRPC((int)RPC.ResWBTopRank, wbPlayerInfos);
        }

        [EntityRPC(ID = (int)RPC.ResWBTopRank)]
        protected virtual void OnRPCResWBTopRank(WBPlayerInfoData[] wbPlayerInfos)
        {
        }

        public void SendRPCReqWBSelfRank()
        {
            this.SendRPC((int)RPC.ReqWBSelfRank);
        }

        [EntityRPC(ID = (int)RPC.ReqWBSelfRank)]
        protected virtual void OnRPCReqWBSelfRank()
        {
        }

        /// <summary>
        /// Has the same shape as the top-rank reply: one WBPlayerInfoData array.
        /// </summary>
        public void SendRPCResWBSelfRank(WBPlayerInfoData[] wbPlayerInfos)
        {
            this.SendRPC((int)RPC.ResWBSelfRank, wbPlayerInfos);
        }

        [EntityRPC(ID = (int)RPC.ResWBSelfRank)]
        protected virtual void OnRPCResWBSelfRank(WBPlayerInfoData[] wbPlayerInfos)
        {
        }

        public void SendRPCReqSetWBRating( ulong roundID, int rating)
        {
            // Sends the same roundID and rating pair as SendRPCReqEndWorldBoss.
            this.SendRPC((int)RPC.ReqSetWBRating, roundID, rating);
        }

        [EntityRPC(ID = (int)RPC.ReqSetWBRating)]
        protected virtual void OnRPCReqSetWBRating(ulong roundID, int rating)
        {
        }

        public void SendRPCResSetWBRating(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP, int realDamage, bool lastHit)
        {
            // Carries exactly the seven arguments of ResEndWorldBoss, in the same order.
            this.SendRPC((int)RPC.ResSetWBRating, roundID, success, errMsg, beFinished, curBossHP, realDamage, lastHit);
        }

        [EntityRPC(ID = (int)RPC.ResSetWBRating)]
        protected virtual void OnRPCResSetWBRating(ulong roundID, bool success, string errMsg, bool beFinished, int curBossHP, int realDamage, bool lastHit)
        {
        }

        public void SendRPCReqSetWBPlayTimes(int times)
        {
            // Sends only an int count, like the infinite-challenge purchase request.
            this.SendRPC((int)RPC.ReqSetWBPlayTimes, times);
        }

        [EntityRPC(ID = (int)RPC.ReqSetWBPlayTimes)]
        protected virtual void OnRPCReqSetWBPlayTimes(int times)
        {
        }

        // MallDayLimitedData

        public void SendRPCReqMallDayLimited()
        {
            // Sends the ID alone. The reply is an array of MallDayLimitedData.
            this.SendRPC((int)RPC.ReqMallDayLimited);
        }

        [EntityRPC(ID = (int)RPC.ReqMallDayLimited)]
        protected virtual void OnRPCReqMallDayLimited()
        {
        }

        public void SendRPCResMallDayLimited(MallDayLimitedData[] dayLimitedData)
        {
            this.SendRPC((int)RPC.ResMallDayLimited, dayLimitedData);
        }

        [EntityRPC(ID = (int)RPC.ResMallDayLimited)]
        protected virtual void OnRPCResMallDayLimited(MallDayLimitedData[] dayLimitedData)
        {
        }


        // Error log 

        public void SendRPCReqLog(string logString)
        {
            // Sends a free-form string with no length check here.
            this.SendRPC((int)RPC.ReqLog, logString);
        }

        [EntityRPC(ID = (int)RPC.ReqLog)]
        protected virtual void OnRPCReqLog(string logString)
        {
        }


        // 업적
        public void SendRPCReqAchievement()
        {
            // Sends the ID alone. The reply is a MissionConditionData array.
            this.SendRPC((int)RPC.ReqAchievement);
        }

        [EntityRPC(ID = (int)RPC.ReqAchievement)]
        protected virtual void OnRPCReqAchievement()
        {
        }

        public void SendRPCResAchievement(MissionConditionData[] data)
        {
            this.SendRPC((int)RPC.ResAchievement, data);
        }

        [EntityRPC(ID = (int)RPC.ResAchievement)]
        protected virtual void OnRPCResAchievement(MissionConditionData[] data)
        {
        }

        /// <summary>
        /// Takes no arguments. The reply is a MissionData array.
        /// </summary>
        public void SendRPCReqActiveMission()
        {
            this.SendRPC((int)RPC.ReqActiveMission);
        }

        [EntityRPC(ID = (int)RPC.ReqActiveMission)]
        protected virtual void OnRPCReqActiveMission()
        {
        }

        public void SendRPCResActiveMission(MissionData[] data)
        {
            this.SendRPC((int)RPC.ResActiveMission, data);
        }

        [EntityRPC(ID = (int)RPC.ResActiveMission)]
        protected virtual void OnRPCResActiveMission(MissionData[] data)
        {
        }

        public void SendRPCReqSpecAchievement(int[] conditionTypes, int[] conditionValues)
        {
            // Sends two int arrays as separate arguments, conditionTypes before conditionValues.
            // Their lengths are not compared here.
            this.SendRPC((int)RPC.ReqSpecAchievement, conditionTypes, conditionValues);
        }

        [EntityRPC(ID = (int)RPC.ReqSpecAchievement)]
        protected virtual void OnRPCReqSpecAchievement(int[] conditionTypes, int[] conditionValues)
        {
        }

        public void SendRPCResSpecAchievement(MissionConditionData[] data)
        {
            this.SendRPC((int)RPC.ResSpecAchievement, data);
        }

        [EntityRPC(ID = (int)RPC.ResSpecAchievement)]
        protected virtual void OnRPCResSpecAchievement(MissionConditionData[] data)
        {
        }

        public void SendRPCReqUpdateAchievement(MissionConditionData[] data)
        {
            // Sends the whole condition array. The reply holds one ok flag for the batch.
            this.SendRPC((int)RPC.ReqUpdateAchievement, data);
        }

        [EntityRPC(ID = (int)RPC.ReqUpdateAchievement)]
        protected virtual void OnRPCReqUpdateAchievement(MissionConditionData[] data)
        {
        }

        public void SendRPCResUpdateAchievement(bool ok)
        {
            this.SendRPC((int)RPC.ResUpdateAchievement, ok);
        }

        [EntityRPC(ID = (int)RPC.ResUpdateAchievement)]
        protected virtual void OnRPCResUpdateAchievement(bool ok)
        {
        }    

        public void SendRPCReqUpdateMission(MissionData[] missions)
        {
            // Sends the missions as one array. The reply carries three arrays.
            this.SendRPC((int)RPC.ReqUpdateMission, missions);
        }

        [EntityRPC(ID = (int)RPC.ReqUpdateMission)]
        protected virtual void OnRPCReqUpdateMission(MissionData[] missions)
        {
        }

        public void SendRPCResUpdateMission(int[] missionID, bool[] success, int[] reason)
        {
            // Sends three arrays in order: mission IDs, success flags, reason codes. Nothing here
            // checks that their lengths agree.
            this.SendRPC((int)RPC.ResUpdateMission, missionID, success, reason);
        }

        [EntityRPC(ID = (int)RPC.ResUpdateMission)]
        protected virtual void OnRPCResUpdateMission(int[] missionID, bool[] success, int[] reason)
        {
        }


        public void SendRPCReqCheckActiveMission(int missionID)
        {
            // Names a single mission by int ID.
            this.SendRPC((int)RPC.ReqCheckActiveMission, missionID);
        }

        [EntityRPC(ID = (int)RPC.ReqCheckActiveMission)]
        protected virtual void OnRPCReqCheckActiveMission(int missionID)
        {
        }


        public void SendRPCResCheckActiveMission(int missionID, bool beActived, int reason)
        {
            // Echoes the mission ID, then an activation flag and an int reason.
            this.SendRPC((int)RPC.ResCheckActiveMission, missionID, beActived, reason);
        }

        [EntityRPC(ID = (int)RPC.ResCheckActiveMission)]
        protected virtual void OnRPCResCheckActiveMission(int missionID, bool beActived, int reason)
        {
        }

        public void SendRPCReqCheckMissionComplete(int[] missionID)
        {
            // Sends an int[] of mission IDs. The reply has the same three-array shape as
            // ResUpdateMission.
            this.SendRPC((int)RPC.ReqCheckMissionComplete, missionID);
        }

        [EntityRPC(ID = (int)RPC.ReqCheckMissionComplete)]
        protected virtual void OnRPCReqCheckMissionComplete(int[] missionID)
        {
        }

        public void SendRPCResCheckMissionComplete(int[] missionID, bool[] success, int[] reason)
        {
            // Has the same layout as ResUpdateMission: IDs, success flags, reasons.
            this.SendRPC((int)RPC.ResCheckMissionComplete, missionID, success, reason);
        }

        [EntityRPC(ID = (int)RPC.ResCheckMissionComplete)]
        protected virtual void OnRPCResCheckMissionComplete(int[] missionID, bool[] success, int[] reason)
        {
        }


        public void SendRPCReqGetMissionReward(int[] missionID)
        {
            // Asks for rewards for several missions in one int[].
            this.SendRPC((int)RPC.ReqGetMissionReward, missionID);
        }

        [EntityRPC(ID = (int)RPC.ReqGetMissionReward)]
        protected virtual void OnRPCReqGetMissionReward(int[] missionID)
        {
        }

        public void SendRPCResGetMissionReward(int[] missionID, bool[] success, bool[] alreadyGetReward, int[] reason)
        {
            // Sends four arrays. alreadyGetReward sits between success and reason.
            this.SendRPC((int)RPC.ResGetMissionReward, missionID, success, alreadyGetReward, reason);
        }

        [EntityRPC(ID = (int)RPC.ResGetMissionReward)]
        protected virtual void OnRPCResGetMissionReward(int[] missionID, bool[] success, bool[] alreadyGetReward, int[] reason)
        {
        }


        public void SendRPCReqPresentFriendPoint(ulong friendID)
        {
            // Names the friend by member ID.
            this.SendRPC((int)RPC.ReqPresentFriendPoint, friendID);
        }

        [EntityRPC(ID = (int)RPC.ReqPresentFriendPoint)]
        protected virtual void OnRPCReqPresentFriendPoint(ulong friendID)
        {
        }


        public void SendRPCResPresentFriendPoint()
        {
            // Carries no arguments, only the ID.
            this.SendRPC((int)RPC.ResPresentFriendPoint);
        }

        [EntityRPC(ID = (int)RPC.ResPresentFriendPoint)]
        protected virtual void OnRPCResPresentFriendPoint()
        {
        }

        public void SendRPCReqGetMemberInfoData(ulong memberID)
        {
            // Names the other member by ID. The reply is a single MemberInfoData.
            this.SendRPC((int)RPC.ReqGetMemberInfoData, memberID);
        }

        [EntityRPC(ID = (int)RPC.ReqGetMemberInfoData)]
        protected virtual void OnRPCReqGetMemberInfoData(ulong memberID)
        {
        }

        public void SendRPCResGetMemberInfoData(MemberInfoData data)
        {
            this.SendRPC((int)RPC.ResGetMemberInfoData, data);
        }

        [EntityRPC(ID = (int)RPC.ResGetMemberInfoData)]
        protected virtual void OnRPCResGetMemberInfoData(MemberInfoData data)
        {
        }


        // 닉네임 변경
        public void SendRPCReqChangeNickname(string nickname)
        {
            // Sends the requested name. Neither this method nor its handler touches the Nickname
            // property.
            this.SendRPC((int)RPC.ReqChangeNickname, nickname);
        }
        [EntityRPC(ID = (int)RPC.ReqChangeNickname)]
        protected virtual void OnRPCReqChangeNickname(string nickname)
        {
        }

        public void SendRPCResChangeNickname(bool result)
        {
            // Replies with a single bool.
            this.SendRPC((int)RPC.ResChangeNickname, result);
        }
        [EntityRPC(ID = (int)RPC.ResChangeNickname)]
        protected virtual void OnRPCResChangeNickname(bool result)
        {
        }

        // 아이템 관련

        public void SendRPCReqGetItemCount(int type, int typeID)
        {
            // Sends typeID as an int here, while the response sends it as a uint. Each handler's
            // signature matches its own sender.
            this.SendRPC((int)RPC.ReqGetItemCount, type, typeID);
        }
        [EntityRPC(ID = (int)RPC.ReqGetItemCount)]
        protected virtual void OnRPCReqGetItemCount(int type, int typeID)
        {
        }

        public void SendRPCResGetItemCount(int type, uint typeID, int count)
        {
            // Sends the argument order type, typeID, count.
            this.SendRPC((int)RPC.ResGetItemCount, type, typeID, count);
        }
        [EntityRPC(ID = (int)RPC.ResGetItemCount)]
        protected virtual void OnRPCResGetItemCount(int type, uint typeID, int count)
        {
        }

        // 재도전 보상
        public void SendRPCReqGetPVERewardAgain()
        {
            // Sends the ID alone.
            this.SendRPC((int)RPC.ReqGetPVERewardAgain);
        }
        [EntityRPC(ID = (int)RPC.ReqGetPVERewardAgain)]
        protected virtual void OnRPCReqGetPVERewardAgain()
        {
        }
        public void SendRPCResGetPVERewardAgain(bool result, LootInfoData realRs, LootInfoData[] remainItem)
        {
            // Has the same shape as part of ResEndLevel: a flag, one LootInfoData and an array of
            // remaining items.
            this.SendRPC((int)RPC.ResGetPVERewardAgain, result, realRs, remainItem);
        }
        [EntityRPC(ID = (int)RPC.ResGetPVERewardAgain)]
        protected virtual void OnRPCResGetPVERewardAgain(bool result, LootInfoData realRs, LootInfoData[] remainItem)
        {
        }

        // Billing Inbox
        public void SendRPCReqTotalProductID(BillingDataSourceType billingSource)
        {
            // Casts the enum to int before sending, and the handler takes an int. For example, a
            // source whose enum value is 2 arrives as 2, and the handler has to cast it back to
            // read a name.
            this.SendRPC((int)RPC.ReqTotalProductID, (int)billingSource);
        }
        [EntityRPC(ID = (int)RPC.ReqTotalProductID)]
        protected virtual void OnRPCReqTotalProductID(int billingSource)
        {
        }

        public void SendRPCResTotalProductID(uint[] cashItemIds, string[] productIDs)
        {
            // Sends two arrays as separate arguments, the uint item IDs first and the string
            // product IDs second.
            this.SendRPC((int)RPC.ResTotalProductID, cashItemIds, productIDs);
        }
        [EntityRPC(ID = (int)RPC.ResTotalProductID)]
        protected virtual void OnRPCResTotalProductID(uint[] cashItemIds, string[] productIDs)
        {
        }

        public void SendRPCResCreateBillingOrder(BillingData billingData)
        {
            // Sends one BillingData and no result flag.
            this.SendRPC((int)RPC.ResCreateBillingOrder, billingData);
        }
        [EntityRPC(ID = (int)RPC.ResCreateBillingOrder)]
        protected virtual void OnRPCResCreateBillingOrder(BillingData billingData)
        {
        }

        public void SendRPCReqUpdateBillingState(bool result, BillingData billingData)
        {
            // Sends a result flag and a BillingData, in the same order as the response below.
            this.SendRPC((int)RPC.ReqUpdateBillingState, result, billingData);
        }
        [EntityRPC(ID = (int)RPC.ReqUpdateBillingState)]
        protected virtual void OnRPCReqUpdateBillingState(bool result, BillingData billingData)
        {
        }

        public void SendRPCResUpdateBillingState(bool result, BillingData billingData)
        {
            this.SendRPC((int)RPC.ResUpdateBillingState, result, billingData);
        }
        [EntityRPC(ID = (int)RPC.ResUpdateBillingState)]
        protected virtual void OnRPCResUpdateBillingState(bool result, BillingData billingData)
        {
        }

        public void SendRPCReqCharCompose(ulong charID1, ulong charID2)
        {
            // Sends the two input character IDs in order.
            this.SendRPC((int)RPC.ReqCharCompose, charID1, charID2);
        }
        [EntityRPC(ID = (int)RPC.ReqCharCompose)]
        protected virtual void OnRPCReqCharCompose(ulong charID1, ulong charID2)
        {
        }

        public void SendRPCResCharCompose(bool success, ulong newCharID, uint newCharTypeID, ulong inputCharID1, ulong inputCharID2)
        {
            // Echoes both input IDs after the new character's ID and type ID.
            this.SendRPC((int)RPC.ResCharCompose, success, newCharID, newCharTypeID, inputCharID1, inputCharID2);
        }
        [EntityRPC(ID = (int)RPC.ResCharCompose)]
        protected virtual void OnRPCResCharCompose(bool success, ulong newCharID, uint newCharTypeID, ulong inputCharID1, ulong inputCharID2)
        {
        }

        public void SendRPCReqConfirmMsg()
        {                      
            // Sends the ID alone. The reply is a ConfirmMsgData array.
            this.SendRPC((int)RPC.ReqConfirmMsg);
        }
        [EntityRPC(ID = (int)RPC.ReqConfirmMsg)]
        protected virtual void OnRPCReqConfirmMsg()
        {            
        }

        public void SendRPCResConfirmMsg(ConfirmMsgData[] confirmData)
        {            
            this.SendRPC((int)RPC.ResConfirmMsg, confirmData);
        }
        [EntityRPC(ID = (int)RPC.ResConfirmMsg)]
        protected virtual void OnRPCResConfirmMsg(ConfirmMsgData[] confirmData)
        {            
        }        

        // 동기화
        public void SendRPCReqSyncProperty()
        {
            // Takes no arguments. The reply carries one completion flag.
            this.SendRPC((int)RPC.ReqSyncProperty);
        }
        [EntityRPC(ID = (int)RPC.ReqSyncProperty)]
        protected virtual void OnRPCReqSyncProperty()
        {
        }

        public void SendRPCResSyncProperty(bool isComplete)
        {
            this.SendRPC((int)RPC.ResSyncProperty, isComplete);
        }
        [EntityRPC(ID = (int)RPC.ResSyncProperty)]
        protected virtual void OnRPCResSyncProperty(bool isComplete)
        {
        }        

        // GM 커멘드 처리
        public void SendRPCGMCommand(string cmd)
        {
            // Uses ID int.MaxValue, set apart from the numbered sequence, and sends the raw
            // command string unparsed.
            this.SendRPC((int)RPC.GMCommand, cmd);
        }
        [EntityRPC(ID = (int)RPC.GMCommand)]
        protected virtual void OnRPCGMCommand(string cmd)
        {
        }

        // BoundAccount
        public void SendRPCReqGetBoundAccount()
        {
            this.SendRPC((int)RPC.ReqGetBoundAccount);
        }
        [EntityRPC(ID = (int)RPC.ReqGetBoundAccount)]
        protected virtual void OnRPCReqGetBoundAccount()
        {
        }

        /// <summary>
        /// Sends the bound account types as a ushort[].
        /// </summary>
        public void SendRPCResGetBoundAccount(ushort[] accountTypes)
        {
            this.SendRPC((int)RPC.ResGetBoundAccount, accountTypes);
        }
        [EntityRPC(ID = (int)RPC.ResGetBoundAccount)]
        protected virtual void OnRPCResGetBoundAccount(ushort[] accountTypes)
        {
        }

        public void SendRPCReqBindAccount(string account, ushort accountType)
        {
            // Sends the account string first and the ushort type second. ReqGetBoundMember uses
            // the same pair.
            this.SendRPC((int)RPC.ReqBindAccount, account, accountType);
        }
        [EntityRPC(ID = (int)RPC.ReqBindAccount)]
        protected virtual void OnRPCReqBindAccount(string account, ushort accountType)
        {
        }

        /// <summary>
        /// Sends the old member ID first and then the success flag.
        /// </summary>
        public void SendRPCResBindAccount(ulong oldMemberID, bool isSuccess)
        {
            this.SendRPC((int)RPC.ResBindAccount, oldMemberID, isSuccess);
        }
        [EntityRPC(ID = (int)RPC.ResBindAccount)]
        protected virtual void OnRPCResBindAccount(ulong oldMemberID, bool isSuccess)
        {
        }

        public void SendRPCReqGetBoundMember(string account, ushort accountType)
        {
            // Takes the same account and type pair as SendRPCReqBindAccount.
            this.SendRPC((int)RPC.ReqGetBoundMember, account, accountType);
        }

        [EntityRPC(ID = (int)RPC.ReqGetBoundMember)]
        protected virtual void OnRPCReqGetBoundMember(string account, ushort accountType)
        {
        }

        public void SendRPCResGetBoundMember(ulong memberID, bool dbIsSuccess)
        {
            // Sends a member ID and a database success flag.
            this.SendRPC((int)RPC.ResGetBoundMember, memberID, dbIsSuccess);
        }

        [EntityRPC(ID = (int)RPC.ResGetBoundMember)]
        protected virtual void OnRPCResGetBoundMember(ulong memberID, bool dbIsSuccess)
        {
        }

        // 광고        
        [EntityRPC(ID = (int)RPC.ReqGetWatchCMCooldown)]
        protected virtual void OnRPCReqGetWatchCMCooldown()
        {
        }

        /// <summary>
        /// Receives the remaining time as a TimeSpan and the last watch as a DateTime, in that
        /// order.
        /// </summary>
        [EntityRPC(ID = (int)RPC.ResGetWatchCMCooldown)]
        protected virtual void OnRPCResGetWatchCMCooldown(TimeSpan remainTime, DateTime lastWatchTime)
        {
        }

        [EntityRPC(ID = (int)RPC.ReqGetWatchCMReward)]
        protected virtual void OnRPCReqGetWatchCMReward()
        {
        }

        /// <summary>
        /// Receives a single success flag.
        /// </summary>
        [EntityRPC(ID = (int)RPC.ResGetWatchCMReward)]
        protected virtual void OnRPCResGetWatchCMReward(bool isSuccess)
        {
        }

        /// <summary>
        /// Casts AccountType to int before sending, and OnRPCReqAnnounce takes an int in that
        /// position.
        /// </summary>
        public void SendRPCReqAnnounce(string id, AccountType accType)
        {
            this.SendRPC((int)RPC.ReqAnnounce, id, (int)accType);
        }

        [EntityRPC(ID = (int)RPC.ReqAnnounce)]
        protected virtual void OnRPCReqAnnounce(string id, int accType)
        {
        }

        /// <summary>
        /// Replies with an int result code.
        /// </summary>
        public void SendRPCResAnnounce(int result)
        {
            this.SendRPC((int)RPC.ResAnnounce, result);
        }

        [EntityRPC(ID = (int)RPC.ResAnnounce)]
        protected virtual void OnRPCResAnnounce(int result)
        {
        }

        /// <summary>
        /// Logs and sends the error only when a message template exists for systemErrorCode. The
        /// template is formatted with args for the log, and the RPC then carries exceptionCode, the
        /// error code as an int, and the raw args, not the formatted text. A missing template or a
        /// failed format only writes an error log, so nothing is sent in those cases.
        /// </summary>
        public void SendRPCServerException(int exceptionCode, SystemError systemErrorCode, params object[] args)
        {
            // Holds the template, and after string.Format it holds the formatted text. The text is
            // used only in the warning log.
            string msg = string.Empty;
            // The try covers the lookup, the format, the log and the send. Any exception from them
            // skips the send and ends in the catch.
            try {
                // Only a successful lookup leads to a send. On failure control goes to the else
                // branch.
                if (SystemErrorMessage.TryGetServerErrorMsg(systemErrorCode, out msg) == true) {
                    // string.Format throws a FormatException when the template refers to more
                    // arguments than args holds. For example, "{0} {1}" with one argument throws,
                    // and the warning and send below never run. It throws ArgumentNullException
                    // when args is null.
                    msg = string.Format(msg, args);
                    // Casting exceptionCode back to ExceptionCode prints its name: 16 prints
                    // InvalidStartPvP. A number with no member, such as 99, prints as 99.
                    CommonLogger.Warn("[LobbyAgentBase.SendRPCServerException] " + Nickname + " " + (ExceptionCode)exceptionCode + " : " + systemErrorCode.ToString() + " : " + msg);
                    // args goes as one value after the two codes, lining up with the handler's
                    // params object[] parameter. The error code is cast to int to match the
                    // handler's int parameter.
                    SendRPC((int)RPC.ServerException, exceptionCode, (int)systemErrorCode, args);
                }
                else {
                    // Reached when the lookup returns false. Nothing is sent to the peer.
                    CommonLogger.Error("[SendRPCServerException] cannot found system error code: " + systemErrorCode.ToString());
                }
            }
            catch (Exception ex) {
                // Logs the failure with its stack trace and the argument count. A null args is
                // reported as 0, the same as an empty array.
                CommonLogger.Error("[SendRPCServerException] string.Fromat failed. " + ex.Message + " " + ex.StackTrace + " args.len = " + (args == null ? "0" : args.Length.ToString()));
            }
        }
        /// <summary>
        /// Takes the error code as an int, matching the cast in the sender. It receives the
        /// unformatted args.
        /// </summary>
        [EntityRPC(ID = (int) RPC.ServerException)]
        protected virtual void OnRPCServerException(int exceptionCode, int systemErrorCode, params object[] args)
        {
        }

        // 출석카운드 요청
        [EntityRPC(ID = (int)RPC.ReqGetSignInCount)]
        protected virtual void OnRPCReqGetSignInCount()
        {
        }

        /// <summary>
        /// The count arrives as a byte together with a flag saying whether signing in is allowed.
        /// </summary>
        [EntityRPC(ID = (int)RPC.ResGetSignInCount)]
        protected virtual void OnRPCResGetSignInCount(byte signInCount, bool canSignIn)
        {
        }
        
        [EntityRPC(ID = (int)RPC.ReqSignIn)]
        protected virtual void OnRPCReqSignIn()
        {
        }

        /// <summary>
        /// Replies with the outcome first and then the updated count as a byte.
        /// </summary>
        [EntityRPC(ID = (int)RPC.ResSignIn)]
        protected virtual void OnRPCResSignIn(bool isSuccess, byte signInCount)
        {
        }
        #endregion
    }
}
