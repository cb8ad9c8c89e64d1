/*
 * Wraps the member service for the client. Many methods call the MemberServiceLogic singleton and
 * unwrap its reply, returning Result when IsSuccess is true and null, false or 0 otherwise. Others
 * return the service value untouched. GetValidCode instead goes through a BaseInfoServiceLogic
 * held by each MemberLogic object. Instance lazily builds one shared object under a lock, but the
 * public constructor also lets callers create separate instances. The point update and the
 * consumption and recharge record queries pass on the service message; the other unwrapping
 * methods drop it.
 */
using System.Collections.Generic;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.Condto;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Business.Logic;

namespace LorveZo.WpfClient.Business
{
    public class MemberLogic
    {
        private static MemberLogic _instance;
        /// <summary>
        /// Created once for each MemberLogic object and used only by GetValidCode; every other
        /// method reaches the member service through its static Instance.
        /// </summary>
        private BaseInfoServiceLogic _baseInfoServiceLogic = new BaseInfoServiceLogic();

        /// <summary>
        /// The constructor is public, so new MemberLogic() gives an object separate from Instance,
        /// with its own BaseInfoServiceLogic.
        /// </summary>
        public MemberLogic()
        { }

        private static readonly object _lockObj = new object();

        public static MemberLogic Instance
        {
            get
            {
                // The lock keeps the check and the creation together, so two first callers cannot
                // each construct a MemberLogic and its BaseInfoServiceLogic.
                lock (_lockObj)
                {
                    if (_instance == null)
                    {
                        _instance = new MemberLogic();
                    }

                }
                return _instance;
            }
        }

        public MemberLevelPointDto GetMemLevelPointSet(int levelId)
        {
            // Returns the level's point settings straight from the service; the level ID is not
            // validated here.
            return MemberServiceLogic.Instance.GetMemLevelPointSet(levelId);
        }


        /// <summary>
        /// 根据会员ID获取会员信息
        /// </summary>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public MemberDto GetMember(int memberId)
        {
            // Makes the same service call as QueryMembersById, so the two methods give the same
            // result for the same ID.
            return MemberServiceLogic.Instance.QueryMembersById(memberId);
        }

        /// <summary>
        /// 根据会员查询会员信息
        /// </summary>
        /// <param name="memberCondDto"></param>
        /// <returns></returns>
        public PageDto<MemberDto> QueryMember(MemberCondDto memberCondDto)
        {
            PageDto<MemberDto> memberlist = null;
            var member = MemberServiceLogic.Instance.QueryMember(memberCondDto);
            // On failure the caller gets null with no message, so null means either a failed query
            // or no data.
            if (member.IsSuccess)
            {
                memberlist = member.Result;
            }
            return memberlist;
        }

        /// <summary>
        /// 根据云会员Id获取会员信息
        /// </summary>
        /// <param name="para"></param>
        /// <returns></returns>
        public MemberDto GetCloudMember(BaseCondDto<string> para)
        {
            // The cloud member ID arrives wrapped in BaseCondDto<string> and is passed on
            // unchanged.
            return MemberServiceLogic.Instance.GetCloudMember(para);
        }

        /// <summary>
        /// 根据MemberId查询会员的订单记录
        /// </summary>
        /// <param name="memberId"></param>
        /// <param name="pageSize">页记录数</param>
        /// <param name="pageIndex">当前页</param> 
        /// <returns></returns>
        public PageDto<OrderDto> QueryOrder(int memberId, int pageSize, int pageIndex)
        {
            PageDto<OrderDto> mmberorders = null;
            // The paging values and the member ID are packed into a new OrderCondDto, and no other
            // condition fields are set. For example, QueryOrder(12, 20, 1) asks for page index 1,
            // with 20 rows per page, of member 12's orders.
            var order = MemberServiceLogic.Instance.QueryOrder(new OrderCondDto
            {
                PageSize = pageSize,
                CurrentPageIndex = pageIndex,
                MemberId = memberId
            });
            if (order.IsSuccess)
            {
                mmberorders = order.Result;
            }
            return mmberorders;
        }

        /// <summary>
        /// 根据会员查询会员订单信息
        /// </summary>
        /// <param name="pageCondDto"></param>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public PageDto<OrderDtoEx> QueryMemberOrderInfo(PageCondDto pageCondDto, int memberId)
        {
            PageDto<OrderDtoEx> orderdtoEX = null;
            var orderlist = MemberServiceLogic.Instance.QueryMemberOrderInfo(pageCondDto, memberId);
            if (orderlist.IsSuccess)
            {
                orderdtoEX = orderlist.Result;
            }
            return orderdtoEX;
        }

        /// <summary>
        /// 查询会员消费记录
        /// </summary>
        /// <param name="memberConsumCondDto"></param>
        /// <returns></returns>
        public PageDto<MemberConsumRecordDto> QueryMemberConsumRecord(BaseCondDto<MemberConsumCondDto> memberConsumCondDto)
        {
            PageDto<MemberConsumRecordDto> memberConsumRecordlist = null;
            var orderlist = MemberServiceLogic.Instance.QueryMemberConsumRecord(memberConsumCondDto);
            // This method tests for a null reply instead of testing IsSuccess. It then copies the
            // reply's IsSuccess and Message onto the returned page, so the caller can check the
            // outcome there. A null reply gives null.
            if (orderlist != null)
            {
                memberConsumRecordlist = orderlist.Result;
                memberConsumRecordlist.IsSuccess = orderlist.IsSuccess;
                memberConsumRecordlist.Message = orderlist.Message;
            }
            return memberConsumRecordlist;
        }

        public AdminersDto GetAdminersDto(int userId)
        {
            AdminersDto adminersdto = null;
            var dtoBase = MemberServiceLogic.Instance.GetAdminersDto(userId);
            if (dtoBase.IsSuccess)
            {
                adminersdto = dtoBase.Result;
            }
            return adminersdto;
        }

        /// <summary>
        /// 获取会员等级Id及积分
        /// </summary>
        /// <param name="id">会员Id</param>
        /// <returns></returns>
        public List<MemberLevelIdDto> GetMemberLevelPointList(int id = 0)
        {
            List<MemberLevelIdDto> levelIdDto = null;
            // With the default id of 0, the value 0 is passed to the service as is; the service
            // decides what 0 selects.
            var dtoBase = MemberServiceLogic.Instance.GetMemberLevelIdList(id);
            if (dtoBase.IsSuccess)
            {
                levelIdDto = dtoBase.Result;
            }
            return levelIdDto;
        }



        /// <summary>
        /// 根据手机号查询会员
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public MemberDto GetMemberByMobile(string mobile)
        {
            MemberDto member = null;
            // A failed mobile lookup and a missing member both come back as null.
            var dtoBase = MemberServiceLogic.Instance.QueryMemberByMobile(mobile);
            if (dtoBase.IsSuccess)
            {
                member = dtoBase.Result;
            }
            return member;
        }

        /// <summary>
        /// 根据卡号查询会员
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MemberDto QueryMembersBySid(string id)
        {
            // The card-number, serial-number and ID lookups return the service's MemberDto
            // directly, with no success wrapper to unwrap.
            return MemberServiceLogic.Instance.QueryMembersBySid(id);
        }

        /// <summary>
        /// 根据编号查询会员
        /// </summary>
        /// <param name="serialNum"></param>
        /// <returns></returns>
        public MemberDto QueryMembersBySerialNum(string serialNum)
        {
            return MemberServiceLogic.Instance.QueryMembersBySerialNum(serialNum);
        }

        /// <summary>
        /// 根据会员Id查询会员
        /// </summary>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public MemberDto QueryMembersById(int memberId)
        {
            return MemberServiceLogic.Instance.QueryMembersById(memberId);
        }

        /// <summary>
        /// 新增会员
        /// </summary>
        /// <param name="memberDto"></param>
        /// <returns></returns>
        public BaseDto<int> AddMember(BaseCondDto<MemberDto> memberDto)
        {
            // Returns the service's BaseDto<int> whole, so the caller must check IsSuccess itself.
            return MemberServiceLogic.Instance.AddMember(memberDto);
        }

        /// <summary>
        /// 修改会员信息
        /// </summary>
        /// <param name="memberDto"></param>
        /// <returns></returns>
        public bool EditMember(BaseCondDto<MemberDto> memberDto)
        {
            bool succeeded = false;
            var dtoBase = MemberServiceLogic.Instance.EditMember(memberDto);
            // false covers both a failed call and a reply that reports success with a Result of
            // false.
            if (dtoBase.IsSuccess)
            {
                succeeded = dtoBase.Result;
            }
            return succeeded;
        }

        /// <summary>
        /// 设置会员有效或无效
        /// </summary>
        /// <param name="memberLossCondDto">会员信息</param>
        /// <returns></returns>
        public bool ChangeMemberState(BaseCondDto<MemberLossCondDto> memberLossCondDto)
        {
            bool succeeded = false;
            var dtoBase = MemberServiceLogic.Instance.ChangeMemberState(memberLossCondDto);
            if (dtoBase.IsSuccess)
            {
                succeeded = dtoBase.Result;
            }
            return succeeded;
        }

        /// <summary>
        /// 修改会员积分
        /// </summary>
        /// <param name="pointCondDto"></param>
        /// <returns></returns>
        public MemberDto UpdateMemberPointDto(BaseCondDto<UpdateMemberPointCondDto> pointCondDto, ref string errorInfo)
        {
            MemberDto memberDto = null;
            var dtoBase = MemberServiceLogic.Instance.UpdateMemberPointDto(pointCondDto);
            // errorInfo is written only on failure, so on success it keeps whatever value the
            // caller passed in; a null return comes with a message here.
            if (dtoBase.IsSuccess)
            {
                memberDto = dtoBase.Result;
            }
            else
            {
                errorInfo = dtoBase.Message;
            }
            return memberDto;
        }

        /// <summary>
        /// 根据开始到结束时间分页获取充值记录列表
        /// </summary>
        /// <param name="memberRechargeRecordCSCondDto">检索条件</param>
        /// <returns></returns>
        public PageDto<MemberRechargeRecordExDto> GetMemberRechargeRecordExList(BaseCondDto<MemberRechargeRecordCSCondDto> memberRechargeRecordCSCondDto)
        {
            var memberRechargeRecordPageDto = new PageDto<MemberRechargeRecordExDto>();
            var dtoBase = MemberServiceLogic.Instance.GetMemberRechargeRecordExList(memberRechargeRecordCSCondDto);
            // The returned page is always the reply's Result, even when the call fails, so the
            // page created above is replaced. On failure the service message is written onto that
            // page, so callers check its Message instead of testing for null.
            memberRechargeRecordPageDto = dtoBase.Result;
            if (!dtoBase.IsSuccess)
            {
                memberRechargeRecordPageDto.Message = dtoBase.Message;
            }

            return memberRechargeRecordPageDto;
        }

        /// <summary>
        /// 修改会员密码
        /// </summary>
        /// <param name="editMemberPwdCondDto"></param>
        /// <returns></returns>
        public bool EditMemberPwdDto(BaseCondDto<EditMemberPwdCondDto> editMemberPwdCondDto)
        {
            bool succeeded = false;
            var dtoBase = MemberServiceLogic.Instance.EditMemberPwdDto(editMemberPwdCondDto);
            // A null reply, a failed reply and a successful reply whose Result is false all give
            // false.
            if (dtoBase != null && dtoBase.IsSuccess)
            {
                succeeded = dtoBase.Result;
            }
            return succeeded;
        }

        /// <summary>
        /// 获取验证码
        /// </summary>
        /// <returns></returns>
        public int GetValidCode(BaseCondDto<ValidCodeCondDto> validCodeCondDto)
        {
            int result = 0;
            // Goes through the BaseInfoServiceLogic held by this object, not a singleton. A null
            // or failed reply returns 0, so a Result of 0 looks the same as a failure to the
            // caller.
            var dtoBase = _baseInfoServiceLogic.GetValidCode(validCodeCondDto);
            if (dtoBase != null && dtoBase.IsSuccess)
            {
                result = dtoBase.Result;
            }
            return result;
        }

        /// <summary>
        /// 获取商户支付类型
        /// </summary>
        /// <returns></returns>
        public List<MerchantPayTypesDto> QueryMerchantPayTypes()
        {
            List<MerchantPayTypesDto> getList = null;
            var dtoBase = MemberServiceLogic.Instance.QueryMerchantPayTypes();
            // Both pay-type methods unwrap the reply the same way but call different service
            // methods; a null or failed reply gives null, not an empty list.
            if (dtoBase != null && dtoBase.IsSuccess)
            {
                getList = dtoBase.Result;
            }
            return getList;
        }

        /// <summary>
        /// 获取商户支付类型
        /// </summary>
        /// <returns></returns>
        public List<MerchantPayTypesDto> GetMerchantPayTypes()
        {
            List<MerchantPayTypesDto> getList = null;
            var dtoBase = MemberServiceLogic.Instance.GetMerchantPayTypes();
            if (dtoBase != null && dtoBase.IsSuccess)
            {
                getList = dtoBase.Result;
            }
            return getList;
        }
    }
}
