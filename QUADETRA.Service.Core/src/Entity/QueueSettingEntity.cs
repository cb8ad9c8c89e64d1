/*
 * Holds queue settings keyed by Server_id and User_id as twenty-six pass-through properties, each
 * backed by a private field. The class adds no validation, no defaults beyond the language's, and
 * no links between related values. The System import supplies TimeSpan for Clear_time and Decimal
 * for Earnest. The notice settings come in two parallel groups, arranging and call. Each group has
 * weixin, sms and voice ints plus a content string, and nothing here keeps the two groups
 * consistent.
 */
using System;

namespace LorveZo.Service.Core.Entity
{
    public class QueueSettingEntity
    {
        private int _id;
        private int _server_id;
        private int _user_id;
        /// <summary>
        /// Auto_clear is an int paired with Clear_time below; this class does not check that
        /// Clear_time is set when Auto_clear is nonzero.
        /// </summary>
        private int _auto_clear;
        /// <summary>
        /// Clear_time is a TimeSpan whose default is TimeSpan.Zero, so an unset value reads as a
        /// zero-length span rather than null.
        /// </summary>
        private TimeSpan _clear_time;
        /// <summary>
        /// Play_repeats and Play_interval are plain ints with no unit or lower bound enforced here,
        /// so a negative value is stored as given.
        /// </summary>
        private int _play_repeats;
        private int _play_interval;
        /// <summary>
        /// Lost_func is a string, so any text is accepted; no list of allowed values is checked
        /// here.
        /// </summary>
        private string _lost_func;
        private int _sms_notice;
        private int _notice_before;
        /// <summary>
        /// Sms_content, like the two notice content strings further down, is stored verbatim, with
        /// no length limit or placeholder handling in this class.
        /// </summary>
        private string _sms_content;
        private int _updated;
        private int _use_client;
        private int _is_online;
        /// <summary>
        /// Earnest uses Decimal, the same type as the decimal keyword on its property, and starts
        /// at 0m.
        /// </summary>
        private Decimal _earnest;
        private int _is_arranging;
        private int _arranging_notice_weixin;
        private int _arranging_notice_sms;
        private int _arranging_notice_voice;
        private string _arranging_notice_content;
        private int _is_call;
        private int _call_notice_weixin;
        private int _call_notice_sms;
        private int _call_notice_voice;
        private string _call_notice_content;
        /// <summary>
        /// Call_advance_number is a signed int with no range check, so zero or a negative count is
        /// stored as given.
        /// </summary>
        private int _call_advance_number;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public int Server_id
        {
            set { _server_id = value; }
            get { return _server_id; }
        }
        public int User_id
        {
            set { _user_id = value; }
            get { return _user_id; }
        }
        public int Auto_clear
        {
            set { _auto_clear = value; }
            get { return _auto_clear; }
        }
        public TimeSpan Clear_time
        {
            set { _clear_time = value; }
            get { return _clear_time; }
        }
        public int Play_repeats
        {
            set { _play_repeats = value; }
            get { return _play_repeats; }
        }
        public int Play_interval
        {
            set { _play_interval = value; }
            get { return _play_interval; }
        }
        public string Lost_func
        {
            set { _lost_func = value; }
            get { return _lost_func; }
        }
        public int Sms_notice
        {
            set { _sms_notice = value; }
            get { return _sms_notice; }
        }
        public int Notice_before
        {
            set { _notice_before = value; }
            get { return _notice_before; }
        }
        public string Sms_content
        {
            set { _sms_content = value; }
            get { return _sms_content; }
        }
        public int Updated
        {
            set { _updated = value; }
            get { return _updated; }
        }
        public int Use_client
        {
            set { _use_client = value; }
            get { return _use_client; }
        }
        public int Is_online
        {
            set { _is_online = value; }
            get { return _is_online; }
        }
        public decimal Earnest
        {
            set { _earnest = value; }
            get { return _earnest; }
        }
        public int Is_arranging
        {
            set { _is_arranging = value; }
            get { return _is_arranging; }
        }
        public int Arranging_notice_weixin
        {
            set { _arranging_notice_weixin = value; }
            get { return _arranging_notice_weixin; }
        }
        public int Arranging_notice_sms
        {
            set { _arranging_notice_sms = value; }
            get { return _arranging_notice_sms; }
        }
        public int Arranging_notice_voice
        {
            set { _arranging_notice_voice = value; }
            get { return _arranging_notice_voice; }
        }
        public string Arranging_notice_content
        {
            set { _arranging_notice_content = value; }
            get { return _arranging_notice_content; }
        }
        public int Is_call
        {
            set { _is_call = value; }
            get { return _is_call; }
        }
        public int Call_notice_weixin
        {
            set { _call_notice_weixin = value; }
            get { return _call_notice_weixin; }
        }
        public int Call_notice_sms
        {
            set { _call_notice_sms = value; }
            get { return _call_notice_sms; }
        }
        public int Call_notice_voice
        {
            set { _call_notice_voice = value; }
            get { return _call_notice_voice; }
        }
        public string Call_notice_content
        {
            set { _call_notice_content = value; }
            get { return _call_notice_content; }
        }
        public int Call_advance_number
        {
            set { _call_advance_number = value; }
            get { return _call_advance_number; }
        }
    }
}
