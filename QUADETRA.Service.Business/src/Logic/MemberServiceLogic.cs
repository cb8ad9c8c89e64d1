/*
 * Keeps a local member database in step with a cloud member service, and is reached through one
 * shared instance. Plain lookups go straight to the ServiceFactory services. Each cloud call goes
 * through a Request* method: it posts form fields to a URL from GlobalConfig and deserializes the
 * JSON reply into a BaseCSDto, whose result flag decides what happens to the local copy. Add and
 * edit follow the cloud write with a second members download, matched by mobile number, so the
 * local row takes the cloud's ids and fields. Points, password and loss-state changes run inside a
 * new TransactionScope. The composite operations catch exceptions, log them and report failure
 * through the returned BaseDto instead of throwing.
 */
using PagedList;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Transactions;
using LorveZo.Service.Core;
using LorveZo.Service.Core.Helpers;
using System.Linq.Expressions;
using LorveZo.Service.Repository;
using LorveZo.Service.Core.Dto;
using LorveZo.Service.Core.Entity;
using LorveZo.Service.Core.Enums;
using LorveZo.Service.Core.BaseDto;
using LorveZo.Service.Core.CloudServiceDto;
using LorveZo.Service.Core.Condto;
using LorveZo.SqlServiceHelper.Model;
using LorveZo.WpfClient.Transport.ClientService;

namespace LorveZo.Service.Business.Logic
{
    /// <summary>
    /// 会员管理业务逻辑类
    /// </summary>
    public class MemberServiceLogic
    {
        /// <summary>
        /// QueryMerchantPayTypes and GetMerchantPayTypes share this lock. Because the class has a
        /// single instance, it serializes those two calls across every caller of Instance.
        /// </summary>
        private object _lockObjPayType = new object();

        /// <summary>
        /// Private, so Instance is the only way to reach the class.
        /// </summary>
        private MemberServiceLogic() { }

        /// <summary>
        /// Created by the static field initializer when the type is first used, so Instance needs
        /// no lazy check or locking.
        /// </summary>
        private static MemberServiceLogic _instance = new MemberServiceLogic();
        /// <summary>
        /// 会员管理业务逻辑类的唯一实例
        /// </summary>
        public static MemberServiceLogic Instance
        {
            get { return _instance; }
        }
        /// <summary>
        /// 获取会员等级积分设置
        /// </summary>
        /// <param name="levelId"></param>
        /// <returns></returns>
        public MemberLevelPointDto GetMemLevelPointSet(int levelId)
        {
            // Pass-through to the level-point service, with no cloud call and no error handling
            // here.
            return ServiceFactory.Intance.MemberLevelPointServiceObj.GetMemLevelPointSet(levelId);
        }
        /// <summary>
        /// 会员查询
        /// </summary>
        /// <param name="memberCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<MemberDto>> QueryMember(MemberCondDto memberCondDto)
        {
            //先本地查询
            BaseDto<PageDto<MemberDto>> baseDto = ServiceFactory.Intance.MemberServiceObj.QueryMember(
                memberCondDto, q => q.OrderByDescending(m => m.Created));
            //本地没查到，再去云服务查询 2014-9-9
            try
            {
                // The cloud lookup runs only when the local query succeeded and returned a page
                // whose Items list is empty. A failed local query, or one with hits, is returned
                // untouched.
                if (baseDto.IsSuccess && baseDto.Result != null && baseDto.Result.Items != null &&
                    baseDto.Result.Items.Count == 0)
                {
                    // Token and DeviceId become the token and device_sid fields of the cloud
                    // request, so both must be present. Key is sent unchanged as the cloud sid.
                    if (!string.IsNullOrEmpty(memberCondDto.DeviceId) && !string.IsNullOrEmpty(memberCondDto.Token))
                    {
                        //条件不变
                        BaseCSDto<MemberTmp> rspCloud =
                            RequestMemberInfoServer(new BaseCondDto<string>
                            {
                                Token = memberCondDto.Token,
                                DeviceId = memberCondDto.DeviceId,
                                Param = memberCondDto.Key
                            });
                        // RequestMemberInfoServer logs and swallows its own exceptions and returns
                        // null. A network or parse failure therefore arrives here as null, and the
                        // caller still gets the empty local page.
                        if (rspCloud != null && rspCloud.data != null)
                        {
                            // The cloud record is mapped with Util.TransSourceToDes and inserted
                            // locally. The next search for the same key is then answered by the
                            // local query.
                            MemberDto memberDto = new MemberDto();
                            //映射
                            Util.TransSourceToDes(rspCloud.data.CMember, memberDto);
                            //插入本地
                            ServiceFactory.Intance.MemberServiceObj.InsertMember(memberDto);
                            //返回一个，需要新建一个
                            baseDto.Result.Items.Add(memberDto);
                            // The paging fields are overwritten to describe a single one-item
                            // page: TotalItem 1, page 1 of 1. The page size that was requested is
                            // ignored.
                            baseDto.Result.TotalItem = 1;
                            baseDto.Result.CurrentPageIndex = 1;
                            baseDto.Result.ToalPage = 1;

                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Exceptions from the cloud branch, including a failing local insert, are only
                // logged. The caller still receives baseDto with the local result.
                LogHelper.Instance.LogError("会员查询错误：", ex);
            }
            return baseDto;
        }
        /// <summary>
        /// 通过查询条件在云服务查询
        /// </summary>
        /// <returns></returns>
        public MemberDto GetCloudMember(BaseCondDto<string> para)
        {
            // Unlike QueryMember, the parameter object is forwarded unchanged, so Param is
            // whatever key the caller wants matched against the cloud sid field.
            BaseCSDto<MemberTmp> baseMemberDto = RequestMemberInfoServer(para);
            // Returns null when the reply is missing, has no data or has no CMember. No local
            // write happens in that case.
            if (baseMemberDto != null &&
                baseMemberDto.data != null && baseMemberDto.data.CMember != null)
            {
                MemberDto memberDto = new MemberDto();
                //映射
                Util.TransSourceToDes(baseMemberDto.data.CMember, memberDto);
                // The expiry starts at DateTime.MinValue, so a missing or unparseable
                // custom_field1 always yields that sentinel in the result.
                memberDto.member_level_expired = DateTime.MinValue;
                #region 新版会员卡有效期，新版中会员等级暂时通过自定义字段保存
                if (!string.IsNullOrEmpty(baseMemberDto.data.CMember.custom_field1))
                {
                    DateTime tmpValBirthDay;
                    // TryParse reads custom_field1 with the current culture's formats. Text it
                    // cannot read leaves the MinValue set above, and no exception is raised.
                    bool canParseBirdayDate = DateTime.TryParse(baseMemberDto.data.CMember.custom_field1, out tmpValBirthDay);
                    //校验
                    if (canParseBirdayDate)
                    {
                        memberDto.member_level_expired = tmpValBirthDay;
                    }
                }
                #endregion
                //更新本地
                ServiceFactory.Intance.MemberServiceObj.UpdateMember(memberDto);
                // The local row is updated from the cloud data before returning, so the returned
                // DTO and the local database agree.
                return memberDto;
            }
            else
                return null;
        }
        /// <summary>
        /// 查询会员订单消费记录
        /// </summary>
        /// <param name="orderCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderDto>> QueryOrder(OrderCondDto orderCondDto)
        {
            // Orders are sorted newest first by Check_time. That ordering is passed to the order
            // service together with the caller's conditions.
            return ServiceFactory.Intance.OrderServiceObj.QueryOrder(
                orderCondDto, q => q.OrderByDescending(m => m.Check_time));
        }
        /// <summary>
        /// 会员订单信息 ———— 新手册
        /// </summary>
        /// <param name="pageCondDto"></param>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public BaseDto<PageDto<OrderDtoEx>> QueryMemberOrderInfo(PageCondDto pageCondDto, int memberId)
        {
            // Result stays null unless the whole query and the cashier lookups succeed.
            BaseDto<PageDto<OrderDtoEx>> resDto = new BaseDto<PageDto<OrderDtoEx>>();
            try
            {
                // Builds an IQueryable over the order DbSet for one member and projects each row
                // into OrderDtoEx. The projection is translated by Entity Framework, so the
                // nullable columns Member_id, Queue_item_id and Service_charge are coalesced to 0
                // inside the expression, not after loading.
                IQueryable<OrderDtoEx> result = ServiceFactory.Intance.OrderServiceObj.Repository.GetDbSet().Where(order => order.Member_id == memberId).Select(order => new OrderDtoEx
                {
                    Id = order.Id,
                    Server_id = order.Server_id,
                    Member_id = order.Member_id == null ? 0 : (int)order.Member_id,
                    Rebate = order.Rebate,
                    Coupon = order.Coupon,
                    Created = order.Created,
                    Updated = order.Updated,
                    Total_price = order.Total_price,
                    Discount = order.Discount,
                    Real_price = order.Real_price,
                    Final_price = order.Final_price,
                    Is_done = order.Is_done,
                    Is_cancel = order.Is_cancel,
                    Check_time = order.Check_time,
                    Check_name = order.Check_name,
                    Vcode = order.Vcode,
                    Is_syn = order.Is_syn,
                    Cash_coupon = order.Cash_coupon == null ? 0 : order.Cash_coupon == null ? 0 : order.Cash_coupon,
                    Member_discount = order.Member_discount,
                    Give_discount = order.Give_discount == null ? 0 : order.Give_discount == null ? 0 : order.Give_discount,
                    Recharge_discount = order.Recharge_discount,
                    Point_discount = order.Point_discount,
                    Voucher_discount = order.Voucher_discount,
                    Other_discount = order.Other_discount,
                    Staff_id = order.Staff_id,
                    Anti_action = order.Anti_action,
                    Remark = order.Remark,
                    Check_type = order.Check_type,
                    Feature_discount = order.Feature_discount,
                    Privilege_beans = order.Privilege_beans,
                    Sn = order.Sn,
                    Main_order = order.Main_order,
                    Is_refund = order.Is_refund,
                    Persons = order.Persons,
                    Action_discount = order.Action_discount,
                    Bank = order.Bank,
                    Card = order.Card,
                    Cash = order.Cash,
                    Invoice = order.Invoice,
                    Upload_time = order.Upload_time,
                    History_id = order.History_id,
                    Round_price = order.Round_price,
                    Cashier_id = order.Cashier_id,
                    Exchange_id = order.Exchange_id,
                    Spec_type = order.Spec_type,
                    Order_type = order.Order_type,
                    Mark = order.Mark,
                    Reservation_id = order.Reservation_id,
                    Order_lock = order.Order_lock,
                    Custom_pay_id = order.Custom_pay_id,
                    Server_change_times = order.Server_change_times,
                    Auto_fix = order.Auto_fix,
                    Order_from = order.Order_from,
                    Search_member_keyword = order.Search_member_keyword,
                    Fuck_price = order.Fuck_price,
                    Pre_price = order.Pre_price,
                    Queue_item_id = order.Queue_item_id == null ? 0 : (int)order.Queue_item_id,
                    Change_price = order.Change_price == null ? 0 : order.Change_price == null ? 0 : order.Change_price,
                    Receivable_price = order.Receivable_price == null ? 0 : order.Receivable_price == null ? 0 : order.Receivable_price,
                    Service_charge = order.Service_charge == null ? 0 : (decimal)order.Service_charge,
                    Order_audit = order.Order_audit,
                    Activity_recharge_id = order.Activity_recharge_id,
                    Use_point = order.Use_point,
                    Use_point_num = order.Use_point_num
                });
                // Unlike QueryOrder, this sorts oldest first by Check_time. PagedList pages start
                // at 1. For example, 25 orders with PageSize 10 and page 3 yield orders 21 to 25,
                // with PageCount 3.
                var pList = result.AsNoTracking().OrderBy(o => o.Check_time).ToPagedList(pageCondDto.CurrentPageIndex, pageCondDto.PageSize);
                resDto.IsSuccess = true;
                // The paging values are copied from PagedList's counts, not recomputed.
                // TotalItemCount 25 with PageSize 10 gives ToalPage 3.
                PageDto<OrderDtoEx> pageRDto = new PageDto<OrderDtoEx>()
                {
                    ToalPage = pList.PageCount,
                    CurrentPageIndex = pList.PageNumber,
                    PageSize = pList.PageSize,
                    TotalItem = pList.TotalItemCount,
                    Items = new List<OrderDtoEx>()
                };
                // Every row on the page costs one extra user lookup to fill CashierName.
                // Cashier_id is turned into text because QueryUserByUserID takes a string id.
                foreach (OrderDtoEx orderDtoEx in pList.ToList())
                {
                    orderDtoEx.CashierName = ServiceFactory.Intance.UserServiceObj.QueryUserByUserID(orderDtoEx.Cashier_id.ToString()).Name;
                    pageRDto.Items.Add(orderDtoEx);
                }
                resDto.Result = pageRDto;
            }
            catch (Exception ex)
            {
                // Any exception from the query or from a cashier lookup leaves Result null and
                // IsSuccess false. It is logged with an empty message.
                resDto.IsSuccess = false;
                LogHelper.Instance.LogError("", ex);
            }
            return resDto;
        }

        /// <summary>
        /// 从云服务查询会员消费记录
        /// </summary>
        /// <param name="memberConsumCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<MemberConsumRecordDto>> QueryMemberConsumRecord(
            BaseCondDto<MemberConsumCondDto> memberConsumCondDto)
        {
            BaseDto<PageDto<MemberConsumRecordDto>> resDto = new BaseDto<PageDto<MemberConsumRecordDto>>();
            // Starts as a success with an empty page. A null or unsuccessful cloud reply therefore
            // returns IsSuccess true with Items left null, not an error.
            resDto.IsSuccess = true;
            resDto.Result = new PageDto<MemberConsumRecordDto>();
            try
            {
                // RequestMemberConsumServer rethrows network and deserialization errors, and the
                // catch below turns them into IsSuccess false.
                BaseCSDto<MemberConsumRecordCSDto> csDto = RequestMemberConsumServer(memberConsumCondDto);
                if (csDto != null && csDto.result)
                {
                    resDto.Result.Items = new List<MemberConsumRecordDto>();
                    // Each numeric field in the reply arrives as a string and is parsed with the
                    // current culture. A single malformed value ends the whole page through the
                    // catch, and no partial list is returned.
                    foreach (ConsumItemItem item in csDto.data.item)
                    {
                        MemberConsumRecordDto memberConsumRecordDto = new MemberConsumRecordDto();
                        // order_id is parsed into Server_id for both search types, so it must be a
                        // valid integer even for point records.
                        memberConsumRecordDto.Server_id = int.Parse(item.CMemberAccountLog.order_id);
                        #region DTO映射
                        // SearchType picks which fields are mapped. A value other than consume or
                        // point produces a record with only Server_id set.
                        if (memberConsumCondDto.Param.SearchType == "consume")//当查询消费记录时
                        {
                            memberConsumRecordDto.Real_price = decimal.Parse(item.CMemberAccountLog.value);
                            // Fields taken from COrder fall back to zero or an empty string when
                            // the log entry has no linked order.
                            memberConsumRecordDto.Total_price = item.COrder == null ? decimal.Zero : decimal.Parse(item.COrder.total_price);
                            // A non-zero order discount is used as it is. Otherwise the discount
                            // is derived as Total_price minus Real_price: a total of 120, a paid
                            // value of 100 and an order discount of 0 give 20. With no order,
                            // Total_price is 0, so the result is the negated paid value.
                            memberConsumRecordDto.Discount = item.COrder != null && decimal.Parse(item.COrder.discount) != decimal.Zero ? decimal.Parse(item.COrder.discount) : memberConsumRecordDto.Total_price - (memberConsumRecordDto.Real_price.HasValue ? memberConsumRecordDto.Real_price.Value : decimal.Zero);
                            // With no linked order the serial number is 0. Otherwise sn must parse
                            // as a long.
                            memberConsumRecordDto.Sn = item.COrder == null ? 0 : long.Parse(item.COrder.sn);
                            memberConsumRecordDto.Balance = decimal.Parse(item.CMemberAccountLog.balance);
                            // Every item must carry a Staff entry, here and in the point branch,
                            // because its name is read directly.
                            memberConsumRecordDto.CashierName = item.Staff.name;
                            memberConsumRecordDto.Mark = item.CMemberAccountLog.mark;
                            memberConsumRecordDto.Check_type = item.COrder == null
                                                                   ? ""
                                                                   : item.COrder.payment_type;
                            // A missing order or an empty check_time gives a fixed fallback date.
                            // Otherwise the string is read as a number and converted with
                            // Util.ConvertIntDateTime, the same rule used for created below.
                            memberConsumRecordDto.Check_time = item.COrder == null ||
                                                               string.IsNullOrEmpty(item.COrder.check_time)
                                                                   ? DateTime.Parse("2010-01-01")
                                                                   : Util.ConvertIntDateTime(
                                                                       double.Parse(item.COrder.check_time));
                            // Same fallback and conversion as Check_time, applied to the order's
                            // created field.
                            memberConsumRecordDto.Created = item.COrder == null || string.IsNullOrEmpty(item.COrder.created)
                                                                ? DateTime.Parse("2010-01-01")
                                                                : Util.ConvertIntDateTime(
                                                                    double.Parse(item.COrder.created));
                        }
                        #endregion
                        else if (memberConsumCondDto.Param.SearchType == "point")//查询积分记录
                        {
                            // Point records take value as Value and count_point as PointCount.
                            // Unlike the consume branch, created is parsed as a date string, not
                            // as a number.
                            memberConsumRecordDto.Value = decimal.Parse(item.CMemberAccountLog.value);
                            memberConsumRecordDto.PointCount = decimal.Parse(item.CMemberAccountLog.count_point);
                            memberConsumRecordDto.Created = DateTime.Parse(item.CMemberAccountLog.created);
                            memberConsumRecordDto.CashierName = item.Staff.name;
                            memberConsumRecordDto.Mark = item.CMemberAccountLog.mark;
                            memberConsumRecordDto.Balance = decimal.Parse(item.CMemberAccountLog.balance);
                        }
                        // The record is added whichever branch ran, including the one with only
                        // Server_id filled.
                        resDto.Result.Items.Add(memberConsumRecordDto);
                    }


                    // Only the page count and item count come from the cloud paging block.
                    // CurrentPageIndex and PageSize in the result keep their defaults.
                    resDto.Result.ToalPage = csDto.data.paging.pageCount;
                    resDto.Result.TotalItem = csDto.data.paging.count;
                }
            }
            catch (Exception ex)
            {
                // On failure, Items may already hold the records mapped before the bad one, but
                // IsSuccess is false and a fixed message is set.
                resDto.IsSuccess = false;
                resDto.Message = "查询会员消费记录错误";
                LogHelper.Instance.LogError("查询会员消费记录错误", ex);
            }

            return resDto;
        }

        /// <summary>
        /// 查询会员根据手机号
        /// </summary>
        /// <param name="mobile"></param>
        /// <returns></returns>
        public BaseDto<MemberDto> QueryMemberByMobile(string mobile)
        {
            // Local-only lookup, with no cloud fallback as in QueryMember.
            return ServiceFactory.Intance.MemberServiceObj.QueryMemberByMobile(mobile);
        }
        /// <summary>
        /// 查询会员根据身份证
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public MemberDto QueryMembersBySid(string id)
        {
            // Local-only lookup. Returns whatever the member service gives for the id text.
            return ServiceFactory.Intance.MemberServiceObj.QueryMembersBySid(id);
        }
        /// <summary>
        /// 查询会员根据序列号
        /// </summary>
        /// <param name="serialNum"></param>
        /// <returns></returns>
        public MemberDto QueryMembersBySerialNum(string serialNum)
        {
            // Local-only lookup by serial number.
            return ServiceFactory.Intance.MemberServiceObj.QueryMembersBySerialNum(serialNum);
        }
        /// <summary>
        /// 查询会员根据会员ID
        /// </summary>
        /// <param name="memberId"></param>
        /// <returns></returns>
        public MemberDto QueryMembersById(int memberId)
        {
            // Local-only lookup by local member Id.
            return ServiceFactory.Intance.MemberServiceObj.QueryMembersById(memberId);
        }
        /// <summary>
        /// 新增会员
        /// </summary>
        /// <param name="memberDto"></param>
        /// <returns></returns>
        public BaseDto<int> AddMember(BaseCondDto<MemberDto> memberDto)
        {
            // Note for callers: IsSuccess is set true and never changed. Failure shows only as
            // Result 0 plus Message, so callers must check Result for the new member Id.
            BaseDto<int> baseDto = new BaseDto<int>();
            baseDto.IsSuccess = true;
            //先插服务器
            if (memberDto != null && memberDto.Param != null)
            {
                try
                {
                    //云服务插入成功后，在插入客户端的时候，需要把云服务插入后的数据插入本地，云服务插入的时候本地可能会部分没有值，传给服务器没问题，但是本地这边需要插入值后，下载到本地就都有值了
                    memberDto.Param.Created = memberDto.Param.Updated =
                                      (int)Util.ConvertDateTimeInt(DateTime.Now);
                    // An empty Sid is filled with the Created timestamp as text, so a member added
                    // without one gets a Sid equal to its Created value.
                    if (string.IsNullOrEmpty(memberDto.Param.Sid))
                    {
                        memberDto.Param.Sid = memberDto.Param.Created.ToString();
                    }
                    // A network or parse error inside RequestAddMemberServer is rethrown and ends
                    // in the catch below with Result 0.
                    BaseCSDto<MemberData> rspCloud = RequestAddMemberServer(memberDto);
                    if (rspCloud != null)
                    {
                        if (rspCloud.result)
                        {
                            //拿到插入会员后返回的最近插入会员服务器会员ID 
                            string userIdReturn = "";
                            //通过会员返回条件查询更新，完整本地数据 add 2014-09-23
                            if (rspCloud.data != null && rspCloud.data.CMember != null && !string.IsNullOrEmpty(rspCloud.data.CMember.id))
                            {
                                // When the insert reply names the new member's id, that id narrows
                                // the follow-up download. Otherwise member_id is left out of that
                                // request.
                                userIdReturn = rspCloud.data.CMember.id;
                            }
                            // The follow-up download sends the Created timestamp as
                            // time_difference and the returned id as member_id. The local row can
                            // then be written with the cloud's own values for password, ids,
                            // serial number and other fields.
                            BaseCSDto<MemberCSDto> rsp = RequestMembersServer(memberDto.Token,
                                memberDto.DeviceId, memberDto.Param.Created.ToString(), userIdReturn);
                            // This branch needs a successful reply with at least one member in
                            // data.list.
                            if (rsp != null && rsp.result && rsp.data.list.Count > 0)
                            {
                                // Matching is by mobile number only. If several returned members
                                // share the mobile, the first in the list is taken.
                                var newAddMembers = rsp.data.list.Where(s => s.CMember.mobile == memberDto.Param.Mobile);
                                if (newAddMembers != null && newAddMembers.FirstOrDefault() != null)
                                {
                                    memberDto.Param.Password = newAddMembers.First().CMember.password;
                                    memberDto.Param.Sid = newAddMembers.First().CMember.sid;
                                    // The local row takes the cloud's Id and User_id, parsed from
                                    // strings. A non-numeric value throws and is reported through
                                    // the catch.
                                    memberDto.Param.Id = int.Parse(newAddMembers.First().CMember.id);
                                    memberDto.Param.User_id = int.Parse(newAddMembers.First().CMember.user_id);
                                    memberDto.Param.Serial_number = newAddMembers.First().CMember.serial_number;
                                    memberDto.Param.Cid = newAddMembers.First().CMember.cid;//身份证号--add 2014-9-19
                                    memberDto.Param.Mark = newAddMembers.First().CMember.mark;
                                    memberDto.Param.Serial_number = newAddMembers.First().CMember.serial_number;
                                    memberDto.Param.Job = newAddMembers.First().CMember.job;
                                    memberDto.Param.Address = newAddMembers.First().CMember.address;
                                    #region 新版会员卡有效期，新版中会员等级暂时通过自定义字段保存
                                    // Same expiry rule as GetCloudMember: MinValue unless
                                    // custom_field1 holds a date TryParse can read.
                                    memberDto.Param.member_level_expired = DateTime.MinValue;
                                    if (!string.IsNullOrEmpty(newAddMembers.First().CMember.custom_field1))
                                    {
                                        DateTime expiredDateTime;
                                        bool canParseExDate = DateTime.TryParse(newAddMembers.First().CMember.custom_field1, out expiredDateTime);
                                        //校验
                                        if (canParseExDate)
                                        {
                                            memberDto.Param.member_level_expired = expiredDateTime;
                                        }

                                    }
                                    #endregion
                                    //云端插入成功会员后，插入本地会员
                                    BaseDto<int> resutl = ServiceFactory.Intance.MemberServiceObj.InsertMember(
                                        memberDto.Param);
                                    // If the local insert fails after a successful cloud insert,
                                    // an exception is thrown. Result stays 0 and Message carries
                                    // the local error, while the member already exists in the
                                    // cloud.
                                    if (resutl != null && resutl.IsSuccess)
                                    {
                                        // The cloud-assigned Id, now also the local Id, is
                                        // returned as Result.
                                        baseDto.Result = memberDto.Param.Id;
                                        baseDto.Message = "会员插入成功！";
                                    }
                                    else
                                    {
                                        //当插入云服务成功后，本地插入会员失败时，捕获异常，在外层判断是否为空，为空则return，并且返回异常信息
                                        //本地插入会员失败
                                        throw new Exception("会员插入本地数据库的错误");
                                    }

                                }
                                else
                                {
                                    //获取云服务会员信息错误
                                    throw new Exception("获取云端插入的最近会员信息错误");
                                }
                            }
                            //时间一样时，不再同步，除非域插入会员返回有问题
                            else if (rsp != null && !rsp.result)
                            {
                                // An explicit failure reported by the download is not thrown. Its
                                // msg is passed back with Result 0, and nothing is written
                                // locally.
                                baseDto.Result = 0;
                                baseDto.Message = rsp.msg;
                                //获取云服务会员信息错误
                            }
                            else
                            {
                                //获取云服务会员信息错误
                                throw new Exception("插入会员时获取最后云端会员数据返回错误");
                            }

                        }
                        else
                        {
                            //插入会员失败 please check manager user login state or sid & updated field.
                            baseDto.Result = 0;
                            // The cloud rejected the insert. Nothing is written locally and the
                            // cloud's msg is returned.
                            baseDto.Message = rspCloud.msg;
                        }
                    }
                    else
                    {
                        //当插入会员时出现错误（如网络不通等等），则返回插入错误，不再插入云服务，保证会员添加成功无误 —— 2014-9-18

                        //请求云服务错误
                        throw new Exception("插入会员时请求云服务错误,返回为空");

                    }
                }
                catch (Exception ex)
                {
                    // Every thrown case ends here with Result 0 and the exception's message as
                    // Message.
                    baseDto.Result = 0;
                    baseDto.Message = ex.Message;
                    LogHelper.Instance.LogError("添加会员错误", ex);
                }
            }
            // A null memberDto or Param skips all work and returns IsSuccess true with Result 0.
            return baseDto;
        }
        /// <summary>
        /// 修改会员
        /// </summary>
        /// <param name="memberDto"></param>
        /// <returns></returns>
        public BaseDto<bool> EditMember(BaseCondDto<MemberDto> memberDto)
        {
            // Result carries the outcome. IsSuccess is set true below and never changed on any
            // path.
            BaseDto<bool> baseDto = new BaseDto<bool>();
            baseDto.IsSuccess = true;
            if (memberDto != null && memberDto.Param != null)
            {
                try
                {
                    // Only a non-zero Id is edited. An Id of 0 makes no cloud call and returns
                    // Result false with no message.
                    if (memberDto.Param != null && memberDto.Param.Id != 0)
                    {
                        // Created and Updated are both reset to the current timestamp. Created is
                        // then sent as time_difference in the follow-up download.
                        memberDto.Param.Created = memberDto.Param.Updated =
                                          (int)Util.ConvertDateTimeInt(DateTime.Now);
                        #region 云端修改会员

                        // RequstEditMemberServer posts the edited fields. Any exception it
                        // rethrows is caught below and reported as the generic edit error.
                        BaseCSDto<MemberDto> rspCloud = RequstEditMemberServer(memberDto);
                        if (rspCloud != null)
                        {
                            if (rspCloud.result)
                            {
                                //通过会员返回条件查询更新，完整本地数据 add 2014-09-23
                                BaseCSDto<MemberCSDto> rsp = RequestMembersServer(memberDto.Token,
                                    memberDto.DeviceId, memberDto.Param.Created.ToString(), memberDto.Param.Id.ToString());
                                // The follow-up download must succeed and return at least one
                                // member. Its member_id filter is the local Id as text.
                                if (rsp != null && rsp.result && rsp.data.list.Count > 0)
                                {
                                    // As in AddMember, the edited record is picked by mobile
                                    // number, so Param.Mobile must already hold the value sent to
                                    // the cloud.
                                    var newEditMembers =
                                        rsp.data.list.Where(s => s.CMember.mobile == memberDto.Param.Mobile);
                                    if (newEditMembers != null && newEditMembers.FirstOrDefault() != null)
                                    {
                                        //本地修改会员
                                        //获得该member

                                        int memberId = int.Parse(newEditMembers.First().CMember.id);
                                        // The local entity is read without change tracking.
                                        // Repository.Update keyed by Id, followed by SaveChanges,
                                        // writes the changed values further down.
                                        MemberEntity memberEntity =
                                            ServiceFactory.Intance.MemberServiceObj.Repository.Query(q => q.Id == memberId).AsNoTracking()
                                                .FirstOrDefault();


                                        if (memberEntity != null)
                                        {

                                            #region 映射Entity

                                            // Only the fields below are copied from the cloud
                                            // record. Every other local column keeps its stored
                                            // value.
                                            memberEntity.Name = newEditMembers.First().CMember.name;
                                            memberEntity.Gender = newEditMembers.First().CMember.gender;
                                            memberEntity.Mobile = newEditMembers.First().CMember.mobile;
                                            DateTime birthday;
                                            bool tempTryBirthDay = DateTime.TryParse(newEditMembers.First().CMember.birthday, out birthday);
                                            // A birthday that fails to parse is replaced with the
                                            // current time, not left unchanged.
                                            memberEntity.Birthday = tempTryBirthDay ? birthday : DateTime.Now;
                                            memberEntity.Sid = newEditMembers.First().CMember.sid;
                                            memberEntity.Serial_number = newEditMembers.First().CMember.serial_number;
                                            memberEntity.Password = newEditMembers.First().CMember.password;
                                            // member_level_id, created and updated go through
                                            // int.Parse. A missing or non-numeric value throws and
                                            // ends in the generic edit error.
                                            memberEntity.Member_level_id = int.Parse(newEditMembers.First().CMember.member_level_id);
                                            memberEntity.Created = int.Parse(newEditMembers.First().CMember.created);
                                            memberEntity.Updated = int.Parse(newEditMembers.First().CMember.updated);
                                            #region 新版会员卡有效期，新版中会员等级暂时通过自定义字段保存
                                            // Same expiry rule as in AddMember and GetCloudMember.
                                            memberEntity.member_level_expired = DateTime.MinValue;
                                            if (!string.IsNullOrEmpty(newEditMembers.First().CMember.custom_field1))
                                            {
                                                DateTime expiredDateTime;
                                                bool canParseExDate = DateTime.TryParse(newEditMembers.First().CMember.custom_field1, out expiredDateTime);
                                                //校验
                                                if (canParseExDate)
                                                {
                                                    memberEntity.member_level_expired = expiredDateTime;
                                                }

                                            }
                                            #endregion

                                            #endregion
                                            //云端修改成功后，更新本地会员
                                            ServiceFactory.Intance.MemberServiceObj.Repository.Update(memberEntity,
                                                key => key.Id);
                                            //存储会员修改记录   add 2014-10-16
                                            if (ServiceFactory.Intance.MemberServiceObj.Repository.SaveChanges() > 0)
                                            {
                                                // Success needs SaveChanges to report at least one
                                                // affected row. Only then is the edit log written.
                                                baseDto.Result = true;
                                                baseDto.Message = "会员修改成功！";
                                                if (memberDto.Param.MemberEditLog != null)
                                                {
                                                    // MemberEditLog must hold an OperationlogModel, or
                                                    // the cast throws. The catch would then report an
                                                    // edit error even though the local save already
                                                    // succeeded.
                                                    OperationlogModel logModel =
                                                        (OperationlogModel)memberDto.Param.MemberEditLog;
                                                    ServiceFactory.Intance.MemberServiceObj.AddMemberUpdateLog(logModel);
                                                }
                                            }
                                            else
                                            {
                                                // Zero affected rows is reported as a failed edit,
                                                // even though the cloud change was accepted.
                                                baseDto.Result = false;
                                                baseDto.Message = "会员修改失败！";
                                            }
                                        }
                                        else
                                        {
                                            // The cloud accepted the edit but no local row has
                                            // that id. The exception ends in the generic edit
                                            // error.
                                            throw new Exception(string.Format("修改会员时，查询本地会员为空 memberId:{0}", memberId));
                                        }
                                    }
                                    else
                                    {
                                        //获取云服务会员信息错误
                                        throw new Exception("获取云端修改的会员错误");
                                    }
                                }
                                else
                                {
                                    //获取云服务会员信息错误
                                    throw new Exception("获取云端修改的会员错误");
                                }

                            }
                            else
                            {
                                // The cloud rejected the edit. The local row is untouched and the
                                // cloud's msg is returned.
                                baseDto.Result = false;
                                baseDto.Message = rspCloud.msg;
                                //云端修改会员失败失败 please check manager user login state or sid & updated field.
                            }
                        }
                        else
                        {
                            //请求云服务错误
                            throw new Exception("修改会员时请求云服务错误");
                        }
                        #endregion


                    }


                }
                catch (Exception ex)
                {
                    // Every exception collapses into the same generic message. The detail is only
                    // in the log.
                    baseDto.Result = false;
                    baseDto.Message = "会员修改错误";
                    LogHelper.Instance.LogError("会员修改错误", ex);

                }
            }
            // Returned with IsSuccess true in all cases.
            return baseDto;

        }

        /// <summary>
        /// 从云服务获取当前登录用户信息
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public BaseDto<AdminersDto> GetAdminersDto(int userId)
        {
            // Pass-through to the adminers service for the given user id.
            return ServiceFactory.Intance.AdminersServiceObj.QueryAdminers(userId);

        }
        /// <summary>
        /// 获取本地会员等级积分设置
        /// </summary>
        /// <returns></returns>
        public BaseDto<List<MemberLevelPointDto>> GetMemberLevelPointList()
        {
            // Pass-through that reads the level-point settings stored locally.
            return ServiceFactory.Intance.MemberLevelPointServiceObj.GetMemberLevelPointList();
        }

        /// <summary>
        /// 获取会员等级ID 对应的数据
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public BaseDto<List<MemberLevelIdDto>> GetMemberLevelIdList(int id = 0)
        {
            // The default id of 0 is passed through unchanged. What 0 selects is decided by the
            // level-id service.
            return ServiceFactory.Intance.MemberLevelIdServiceObj.GetMemberLevelIdList(id);
        }

        /// <summary>
        /// 更新会员积分 增加或者使用,使用是负数
        /// </summary>
        /// <param name="pointCondDto"></param>
        /// <returns></returns>
        public BaseDto<MemberDto> UpdateMemberPointDto(BaseCondDto<UpdateMemberPointCondDto> pointCondDto)
        {
            // IsSuccess is set true only after both the cloud update and the local save succeed.
            BaseDto<MemberDto> resDto = new BaseDto<MemberDto>();
            try
            {
                // A null Param returns resDto untouched, with no message.
                if (pointCondDto.Param != null)
                {
                    // RequiresNew starts a transaction independent of any ambient one. If an
                    // exception skips Complete, disposing the scope aborts it.
                    using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                    {
                        //更新会员积分
                        MemberEntity memberEntity =
                            ServiceFactory.Intance.MemberServiceObj.Repository.Query(q => q.Id == pointCondDto.Param.MemberId).AsNoTracking()
                                .FirstOrDefault();
                        // A member missing locally throws before any cloud call.
                        if (memberEntity != null)
                        {
                            //累加计算积分
                            memberEntity.Count_point += pointCondDto.Param.Value;
                            // Value is signed: positive adds points and negative uses them.
                            // Count_point and Total_point both move by the same amount.
                            memberEntity.Total_point += pointCondDto.Param.Value;
                            // Only Total_point is checked. For example, Total_point 50 with Value
                            // -80 gives -30, which throws before the cloud call, so neither the
                            // cloud nor the local balance changes.
                            if (memberEntity.Total_point < 0)
                            {
                                resDto.IsSuccess = false;
                                resDto.Result = null;
                                throw new Exception("扣的积分不能大于当前积分");
                            }
                            //在云服务更新会员积分
                            BaseCSDto<string> rspCloud = RequestUpdateMemberPointServer(pointCondDto);
                            // The cloud update comes before the local write. A rejected or null
                            // reply therefore leaves the local points untouched.
                            if (rspCloud != null && rspCloud.result)
                            {
                                ServiceFactory.Intance.MemberServiceObj.Repository.Update(memberEntity,
                                                                                          k => k.Id);

                                ServiceFactory.Intance.MemberServiceObj.Repository.SaveChanges();

                                // Mapped from the entity after the change, so the returned DTO
                                // shows the new totals.
                                resDto.Result = AutoMapper.Mapper.Map<MemberDto>(memberEntity);
                                resDto.IsSuccess = true;
                            }
                            else
                            {
                                resDto.IsSuccess = false;
                                resDto.Result = null;
                                throw new Exception("更新会员积分时，云端返回flase");
                            }
                        }
                        else
                        {
                            throw new Exception("本地不存在该会员");
                        }
                        // Reached only when nothing above threw.
                        scope.Complete();
                    }

                }

            }

            catch (Exception ex)
            {
                // The exception's message becomes resDto.Message, so the insufficient-points case
                // tells the caller why it failed.
                LogHelper.Instance.LogError("更新会员积分失败", ex);
                resDto.Message = ex.Message;

            }
            return resDto;
        }

        /// <summary>
        /// 查询会员充值记录
        /// </summary>
        /// <param name="memberRechargeRecordCSCondDto"></param>
        /// <returns></returns>
        public BaseDto<PageDto<MemberRechargeRecordExDto>> GetMemberRechargeRecordExList(
            BaseCondDto<MemberRechargeRecordCSCondDto> memberRechargeRecordCSCondDto)
        {
            BaseDto<PageDto<MemberRechargeRecordExDto>> resDto = new BaseDto<PageDto<MemberRechargeRecordExDto>>();
            resDto.Result = new PageDto<MemberRechargeRecordExDto>();
            // Starts as a success with an empty page. A null reply keeps it that way.
            resDto.IsSuccess = true;
            try
            {
                BaseCSDto<MemberRechargeRecordCSDto> csDto =
                    RequestMemberRechargeRecordServer(memberRechargeRecordCSCondDto);
                if (csDto != null && csDto.result)
                {
                    // Items is created only when the reply has data. A successful reply without
                    // data returns Items null.
                    if (csDto.data != null)
                    {
                        resDto.Result.Items = new List<MemberRechargeRecordExDto>();
                        foreach (MemberRechargRecordItemItem items in csDto.data.item)
                        {
                            string payTpyeName = string.Empty;
                            // Null entries in the item list are skipped, not mapped.
                            if (items != null)
                            {
                                // custom_pay_id is parsed only when present. A non-numeric value
                                // throws and fails the whole request through the catch.
                                if (items.CMemberRecharge != null && items.CMemberRecharge.custom_pay_id != null)
                                {
                                    // A positive custom pay id is looked up among the merchant's
                                    // pay types, and its Name is used as Pay_type. A zero or
                                    // negative id, or an id with no match, leaves the name empty,
                                    // so Pay_type falls back to Util.GetCheckTypeName.
                                    int payTypeId = int.Parse(items.CMemberRecharge.custom_pay_id);
                                    if (payTypeId > 0)
                                    {
                                        MerchantPayTypesDto merchantPayTypesDto =
                                        ServiceFactory.Intance.MerchantPayTypesServiceObj.QueryMerchantPayTypesById(
                                            payTypeId);
                                        if (merchantPayTypesDto != null)
                                        {
                                            payTpyeName = merchantPayTypesDto.Name;
                                        }
                                    }
                                }
                                // Created stays the raw integer from the log entry here, while
                                // consume records turn their times into DateTime values.
                                // Pay_type's fallback passes an empty string whenever the recharge
                                // part or its final_price is missing.
                                resDto.Result.Items.Add(new MemberRechargeRecordExDto()
                                 {
                                     Id = int.Parse(items.CMemberAccountLog.id),
                                     Balance = decimal.Parse(items.CMemberAccountLog.balance),
                                     Created = int.Parse(items.CMemberAccountLog.created),
                                     Mark = items.CMemberAccountLog.mark,
                                     OperatorName = items.User.name,
                                     Value = decimal.Parse(items.CMemberAccountLog.value),
                                     FinalPrice = items.CMemberRecharge == null || items.CMemberRecharge.final_price == null ? decimal.Zero : decimal.Parse(items.CMemberRecharge.final_price),
                                     Pay_type = !string.IsNullOrEmpty(payTpyeName) ? payTpyeName : Util.GetCheckTypeName(items.CMemberRecharge == null || items.CMemberRecharge.final_price == null ? ""
                                  : items.CMemberRecharge.pay_type),
                                     RechargeId = items.CMemberAccountLog.recharge_id

                                 });
                            }
                        }
                        // Only the page count and item count are copied from the cloud paging
                        // block.
                        resDto.Result.ToalPage = csDto.data.paging.pageCount;
                        resDto.Result.TotalItem = csDto.data.paging.count;
                    }
                }
                else
                {
                    // An unsuccessful reply passes its result flag and msg through. A null reply
                    // keeps IsSuccess true with an empty page.
                    if (csDto != null)
                    {
                        resDto.IsSuccess = csDto.result;
                        resDto.Message = csDto.msg;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any parse or lookup exception turns the whole result into a failure with a fixed
                // message.
                resDto.IsSuccess = false;
                resDto.Message = "获取会员充值记录错误";
                LogHelper.Instance.LogError("获取会员充值记录错误", ex);
            }
            return resDto;
        }
        /// <summary>
        /// 会员修改密码
        /// </summary>
        /// <param name="editMemberPwdCondDto"></param>
        /// <returns></returns>
        public BaseDto<bool> EditMemberPwdDto(BaseCondDto<EditMemberPwdCondDto> editMemberPwdCondDto)
        {
            BaseDto<bool> resDto = new BaseDto<bool>();
            // IsSuccess stays true on every path. Result carries the outcome.
            resDto.IsSuccess = true;
            try
            {
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // member_id arrives as text. A non-numeric value throws, and the catch reports
                    // Result false.
                    int memberId = int.Parse(editMemberPwdCondDto.Param.member_id);
                    MemberEntity memberEntity =
                           ServiceFactory.Intance.MemberServiceObj.Repository.Query(q => q.Id == memberId).AsNoTracking()
                               .FirstOrDefault();
                    if (memberEntity != null)
                    {
                        // The cloud password change runs first. The local copy changes only after
                        // the cloud reports success.
                        BaseCSDto<string> csDto = RequestEditmemberPasswordServer(editMemberPwdCondDto);
                        if (csDto != null && csDto.result)
                        {
                            // The local column stores Util.Md5 of the new password, while the
                            // cloud request carries Param as given.
                            memberEntity.Password = Util.Md5(editMemberPwdCondDto.Param.password);
                            ServiceFactory.Intance.MemberServiceObj.Repository.Update(memberEntity,
                                                                                      key => key.Id);
                            ServiceFactory.Intance.MemberServiceObj.Repository.SaveChanges();
                            resDto.Result = true;
                        }
                        else
                        {
                            // Throwing inside the scope skips Complete, so the transaction is
                            // aborted and no local change is committed.
                            throw new Exception("云端请求修改会员密码错误");
                        }
                    }
                    else
                    {
                        // A member missing locally is never sent to the cloud.
                        resDto.Result = false;
                        resDto.Message = "该会员本地库不存在";
                    }

                    // Reached on success and on the missing-member path, both of which leave no
                    // pending cloud mismatch.
                    scope.Complete();
                }
            }
            catch (Exception ex)
            {
                // Message is not set here, so callers only see Result false. The exception text is
                // in the log.
                resDto.Result = false;
                LogHelper.Instance.LogError("会员修改密码出错", ex);
            }
            return resDto;
        }
        /// <summary>
        /// 会员挂失状态
        /// </summary>
        /// <param name="memberLossCondDto"></param>
        /// <returns></returns>
        public BaseDto<bool> ChangeMemberState(BaseCondDto<MemberLossCondDto> memberLossCondDto)
        {
            BaseDto<bool> resDto = new BaseDto<bool>();
            resDto.IsSuccess = true;
            try
            {
                using (var scope = new TransactionScope(TransactionScopeOption.RequiresNew))
                {
                    // Loaded without tracking and written back through Repository.Update keyed by
                    // Id.
                    MemberEntity memberEntity = ServiceFactory.Intance.MemberServiceObj.Repository.Query(q => q.Id == memberLossCondDto.Param.MemberId).AsNoTracking().FirstOrDefault();
                    if (memberEntity != null)
                    {
                        // Act is compared with the name of MemberStatusType.loss. That value sets
                        // Active to -1; any other Act sets Active to 0. The same Act string is
                        // sent to the cloud unchanged.
                        if (memberLossCondDto.Param.Act == MemberStatusType.loss.ToString())
                        {
                            memberEntity.Active = -1;
                        }
                        else
                        {
                            memberEntity.Active = 0;
                        }
                        ServiceFactory.Intance.MemberServiceObj.Repository.Update(memberEntity,
                                                                                    key => key.Id);
                        // Here the local row is saved before the cloud call, the reverse of the
                        // points and password methods.
                        ServiceFactory.Intance.MemberServiceObj.Repository.SaveChanges();
                        // A failed or null cloud reply throws inside the scope. Complete is
                        // skipped, so the transaction is aborted when the scope is disposed.
                        BaseCSDto<string> csDto = RequestMemberLossServer(memberLossCondDto);
                        if (csDto != null && csDto.result)
                        {
                            resDto.Result = true;
                        }
                        else
                        {
                            resDto.Result = false;
                            throw new Exception("会员修改云服务状态失败");
                        }
                    }
                    else
                    {
                        // A member missing locally is never sent to the cloud. The message is set
                        // only on this path.
                        resDto.Result = false;
                        resDto.Message = "该会员本地库不存在";
                    }
                    scope.Complete();
                }


            }
            catch (Exception ex)
            {
                // Result false, with the exception text only in the log.
                resDto.Result = false;
                LogHelper.Instance.LogError("会员挂失出错", ex);
            }
            return resDto;
        }
        /// <summary>
        /// 查询分店配置支付方式
        /// </summary>
        /// <returns></returns>
        public BaseDto<List<MerchantPayTypesDto>> QueryMerchantPayTypes()
        {
            // Held for the whole service call, so it also blocks a concurrent GetMerchantPayTypes.
            lock (_lockObjPayType)
            {
                return ServiceFactory.Intance.MerchantPayTypesServiceObj.QueryMerchantPayTypes();
            }
        }
        /// <summary>
        /// 获取本地分店配置支付方式
        /// </summary>
        /// <returns></returns>
        public BaseDto<List<MerchantPayTypesDto>> GetMerchantPayTypes()
        {
            // Same lock as QueryMerchantPayTypes.
            lock (_lockObjPayType)
            {
                return ServiceFactory.Intance.MerchantPayTypesServiceObj.GetMerchantPayTypes();
            }
        }

        /// <summary>
        /// 云服务插入会员
        /// </summary>
        /// <returns></returns>
        public BaseCSDto<MemberData> RequestAddMemberServer(BaseCondDto<MemberDto> memberCondDto)
        {
            // Stays null only if the deserializer returns null. Any exception is logged and
            // rethrown to the caller.
            BaseCSDto<MemberData> resDto = null;
            try
            {
                // Each entry becomes one form field of the POST body, with the field names shown
                // below.
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", memberCondDto.Token);
                paraDic.Add("device_sid", memberCondDto.DeviceId);
                paraDic.Add("serial_number", memberCondDto.Param.Serial_number);
                // Sid must be non-null here. AddMember fills an empty Sid before calling.
                paraDic.Add("member_sid", memberCondDto.Param.Sid.ToString());
                paraDic.Add("name", memberCondDto.Param.Name);
                paraDic.Add("mobile", memberCondDto.Param.Mobile);
                paraDic.Add("password", memberCondDto.Param.Password);
                paraDic.Add("level_id", memberCondDto.Param.Member_level_id.ToString());
                paraDic.Add("address", memberCondDto.Param.Address);
                paraDic.Add("method", memberCondDto.Param.Method.ToString());
                paraDic.Add("gender", memberCondDto.Param.Gender);
                // Birthday is sent as year-month-day text, whatever the current culture.
                paraDic.Add("birthday", memberCondDto.Param.Birthday.ToString("yyyy-MM-dd"));
                paraDic.Add("staff_id", memberCondDto.Param.Staff_id.ToString());
                paraDic.Add("level_valid_range", memberCondDto.Param.member_level_valid_range.ToString());
                // The endpoint comes from GlobalConfig, not from the caller.
                string url = GlobalConfig.Instance.MemberAddApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                // The raw reply is logged before deserialization.
                LogHelper.Instance.LogSysInfo(content);
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberData>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务添加会员信息错误", ex);
                // Rethrown so the calling operation turns it into its own failure result.
                throw ex;
            }
            return resDto;
        }

        /// <summary>
        /// 修改会员时向云端server发送POST请求
        /// </summary>
        /// <param name="memberCondDto"></param>
        /// <returns></returns>
        private BaseCSDto<MemberDto> RequstEditMemberServer(BaseCondDto<MemberDto> memberCondDto)
        {
            // Same pattern as RequestAddMemberServer, but the edit request also sends member_id
            // and the extra profile fields.
            BaseCSDto<MemberDto> resDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", memberCondDto.Token);
                paraDic.Add("device_sid", memberCondDto.DeviceId);
                // An empty serial number is sent as the literal text null, not as an empty field.
                paraDic.Add("serial_number", string.IsNullOrEmpty(memberCondDto.Param.Serial_number)
                                                 ? "null"
                                                 : memberCondDto.Param.Serial_number);
                paraDic.Add("member_sid", memberCondDto.Param.Sid.ToString());
                paraDic.Add("member_id", memberCondDto.Param.Id.ToString());
                paraDic.Add("name", memberCondDto.Param.Name);
                paraDic.Add("mobile", memberCondDto.Param.Mobile);
                paraDic.Add("password", memberCondDto.Param.Password);
                paraDic.Add("level_id", memberCondDto.Param.Member_level_id.ToString());
                paraDic.Add("address", memberCondDto.Param.Address);
                paraDic.Add("method", memberCondDto.Param.Method.ToString()); //1 服务端，ios端等传1过来，android端传2
                paraDic.Add("gender", memberCondDto.Param.Gender);
                paraDic.Add("birthday", memberCondDto.Param.Birthday.ToString("yyyy-MM-dd"));
                // The lunar-birthday fields are always sent with fixed values, whatever the member
                // holds.
                paraDic.Add("is_lunar_birthday", "false");
                paraDic.Add("lunar_birthday", "2010-01-01");
                // level_by_point and account_amount are sent through ToString with the current
                // culture.
                paraDic.Add("level_by_point", memberCondDto.Param.Level_by_point.ToString());
                paraDic.Add("account_amount", memberCondDto.Param.Account_amount.ToString());
                paraDic.Add("cid", memberCondDto.Param.Cid);
                paraDic.Add("job", memberCondDto.Param.Job);
                paraDic.Add("mark", memberCondDto.Param.Mark);
                paraDic.Add("level_valid_range", memberCondDto.Param.member_level_valid_range.ToString());
                // The edit endpoint comes from GlobalConfig.
                string url = GlobalConfig.Instance.MemberEditApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                LogHelper.Instance.LogSysInfo(content);
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberDto>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务修改会员信息错误", ex);
                // Rethrown so EditMember's catch reports it.
                throw ex;
            }
            return resDto;
        }

        /// <summary>
        /// 从云服务members接口下载会员信息
        /// </summary>
        /// <param name="token"></param>
        /// <param name="deviceId"></param>
        /// <returns></returns>
        private BaseCSDto<MemberCSDto> RequestMembersServer(string token, string deviceId, string lastUPdateTime, string memberId)
        {
            BaseCSDto<MemberCSDto> resDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", token);
                paraDic.Add("device_sid", deviceId);
                // time_difference carries the Created timestamp the caller just stamped on the
                // member.
                paraDic.Add("time_difference", lastUPdateTime);
                paraDic.Add("page", "1");
                // A single page of up to 10000 members is requested. Callers search only this
                // page.
                paraDic.Add("limit", "10000");
                //默认添加的时候顺便带回memberId
                if (!string.IsNullOrEmpty(memberId))
                {
                    // member_id is added only when known, so AddMember without a returned id
                    // downloads by time alone.
                    paraDic.Add("member_id", memberId);
                }
                string url = GlobalConfig.Instance.MembersApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                // Unlike the write requests, the reply content is not logged.
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberCSDto>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务下载会员信息错误", ex);
                // Rethrown so AddMember or EditMember reports the failure.
                throw ex;
            }
            return resDto;
        }

        /// <summary>
        /// 请求云端更新会员积分
        /// </summary>
        /// <param name="pointCondDto"></param>
        /// <returns></returns>
        private BaseCSDto<string> RequestUpdateMemberPointServer(BaseCondDto<UpdateMemberPointCondDto> pointCondDto)
        {

            BaseCSDto<string> resDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", pointCondDto.Token);
                paraDic.Add("device_sid", pointCondDto.DeviceId);
                // Value is sent signed, exactly as UpdateMemberPointDto applied it locally.
                paraDic.Add("value", pointCondDto.Param.Value.ToString());
                // Only mark is passed through Util.UrlEncode before being added. Every other field
                // is added as it is.
                paraDic.Add("mark", Util.UrlEncode(pointCondDto.Param.Mark));
                paraDic.Add("member_id", pointCondDto.Param.MemberId.ToString());
                string url = GlobalConfig.Instance.UpdatePointApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                LogHelper.Instance.LogSysInfo(content);
                // The raw reply is logged above, and only its result flag is used by the caller.
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<string>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务更新会员积分错误", ex);
                // Rethrown so UpdateMemberPointDto fails inside its transaction scope.
                throw ex;
            }
            return resDto;
        }

        /// <summary>
        /// 查询会员充值记录
        /// </summary>
        /// <param name="memberRechargeRecordCSCondDto"></param>
        /// <returns></returns>
        private BaseCSDto<MemberRechargeRecordCSDto> RequestMemberRechargeRecordServer(
            BaseCondDto<MemberRechargeRecordCSCondDto> memberRechargeRecordCSCondDto)
        {
            BaseCSDto<MemberRechargeRecordCSDto> resuDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", memberRechargeRecordCSCondDto.Token);
                paraDic.Add("device_sid", memberRechargeRecordCSCondDto.DeviceId);
                // page, limit and types come from the caller's Param, so paging is done by the
                // cloud.
                paraDic.Add("page", memberRechargeRecordCSCondDto.Param.PageIndex.ToString());
                paraDic.Add("types", memberRechargeRecordCSCondDto.Param.Types);
                paraDic.Add("limit", memberRechargeRecordCSCondDto.Param.PageSize.ToString());
                paraDic.Add("member_id", memberRechargeRecordCSCondDto.Param.MemberId.ToString());
                string url = GlobalConfig.Instance.MemberRechargeRecordApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                // The reply is not logged before deserialization.
                resuDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberRechargeRecordCSDto>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务更新会员积分错误", ex);
                // Rethrown to GetMemberRechargeRecordExList, whose catch sets its failure message.
                throw ex;
            }
            return resuDto;
        }
        /// <summary>
        /// 云服务修改会员密码
        /// </summary>
        /// <param name="editMemberPwdCondDto"></param>
        /// <returns></returns>
        public BaseCSDto<string> RequestEditmemberPasswordServer(BaseCondDto<EditMemberPwdCondDto> editMemberPwdCondDto)
        {
            BaseCSDto<string> rspDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", editMemberPwdCondDto.Token);
                paraDic.Add("device_sid", editMemberPwdCondDto.DeviceId);
                // The whole Param object is serialized to JSON and sent as one data field, not as
                // separate form fields.
                string jsonPara = JsonHelper.JsonSerializer<EditMemberPwdCondDto>(editMemberPwdCondDto.Param);
                // Only member_id is logged before the request, not the serialized Param.
                LogHelper.Instance.LogSysInfo("会员修改密码 member_id:" + editMemberPwdCondDto.Param.member_id);
                paraDic.Add("data", jsonPara);
                // The from field is always the fixed text csharp.
                paraDic.Add("from", "csharp");
                string url = GlobalConfig.Instance.EditMemberPwdApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                LogHelper.Instance.LogSysInfo(content);
                rspDto = JsonHelper.JsonDeserialize<BaseCSDto<string>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务更新会员密码错误", ex);
                // Rethrown so EditMemberPwdDto skips Complete and reports Result false.
                throw ex;
            }
            return rspDto;
        }
        /// <summary>
        /// 云端查询会员消费记录
        /// </summary>
        /// <param name="memberConsumCondDto"></param>
        /// <returns></returns>
        public BaseCSDto<MemberConsumRecordCSDto> RequestMemberConsumServer(
            BaseCondDto<MemberConsumCondDto> memberConsumCondDto)
        {
            BaseCSDto<MemberConsumRecordCSDto> rspCSDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", memberConsumCondDto.Token);
                paraDic.Add("device_sid", memberConsumCondDto.DeviceId);
                // Paging and search_type come from Param, and SearchType also decides how
                // QueryMemberConsumRecord maps the reply.
                paraDic.Add("member_id", memberConsumCondDto.Param.MemberId.ToString());
                paraDic.Add("search_type", memberConsumCondDto.Param.SearchType);
                paraDic.Add("limit", memberConsumCondDto.Param.PageSize.ToString());
                paraDic.Add("page", memberConsumCondDto.Param.PageIndex.ToString());
                string url = GlobalConfig.Instance.MemberConsumerRcordApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                // The reply is not logged before deserialization.
                rspCSDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberConsumRecordCSDto>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务查询会员消费记录错误", ex);
                // Rethrown to QueryMemberConsumRecord, whose catch turns it into IsSuccess false.
                throw ex;
            }
            return rspCSDto;
        }
        /// <summary>
        /// 请求修改会员状态
        /// </summary>
        /// <param name="memberLossCondDto"></param>
        /// <returns></returns>
        private BaseCSDto<string> RequestMemberLossServer(BaseCondDto<MemberLossCondDto> memberLossCondDto)
        {
            BaseCSDto<string> resDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", memberLossCondDto.Token);
                paraDic.Add("device_sid", memberLossCondDto.DeviceId);
                paraDic.Add("member_id", memberLossCondDto.Param.MemberId.ToString());
                // Act is forwarded unchanged, the same string ChangeMemberState compared to set
                // Active.
                paraDic.Add("act", memberLossCondDto.Param.Act);
                paraDic.Add("mark", memberLossCondDto.Param.Mark);
                string url = GlobalConfig.Instance.MemberLossApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                LogHelper.Instance.LogSysInfo(content);
                // The raw reply is logged before deserialization.
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<string>>(content);
            }
            catch (Exception ex)
            {
                LogHelper.Instance.LogError("从云服务修改会员状态错误", ex);
                // Rethrown so ChangeMemberState aborts its transaction.
                throw ex;
            }
            return resDto;
        }

        /// <summary>
        /// 通过云服务查询会员是否存在
        /// </summary>
        /// <param name="condDto"></param>
        /// <returns></returns>
        private BaseCSDto<MemberTmp> RequestMemberInfoServer(BaseCondDto<string> condDto)
        {
            BaseCSDto<MemberTmp> resDto = null;
            try
            {
                Dictionary<string, string> paraDic = new Dictionary<string, string>();
                paraDic.Add("token", condDto.Token);
                paraDic.Add("device_sid", condDto.DeviceId);
                // The caller's Param is sent as the sid field.
                paraDic.Add("sid", condDto.Param);

                string url = GlobalConfig.Instance.MemberSearchApi;
                string content = HttpHelper.GetResponseString(HttpHelper.CreatePostHttpResponse(url, paraDic));
                LogHelper.Instance.LogSysInfo(content);
                resDto = JsonHelper.JsonDeserialize<BaseCSDto<MemberTmp>>(content);
            }
            catch (Exception ex)
            {
                // Unlike the other Request methods, the exception is logged and swallowed, so
                // callers see null for network or parse failures.
                LogHelper.Instance.LogError("从云服务查询会员错误", ex);
            }
            // Null when the request failed, or whatever the deserializer produced from the reply.
            return resDto;
        }
    }
}
