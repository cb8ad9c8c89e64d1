/*
 * Carries one scheduled job record: its type, payload, timing fields, failure details, worker key,
 * poll interval and status, all as plain get/set properties with no logic. The DateTime fields are
 * non-nullable, so an unset time reads as DateTime.MinValue rather than null. Callers must treat
 * that value as "not yet happened".
 */
using System;
using LorveZo.Service.Core.Entity;

namespace LorveZo.Service.Core.Entity {
	public class CronTasksEntity {
		private int _id;
		private string _jobtype;
		private string _title;
		/// <summary>
		/// Data is an opaque string; no parsing or size limit is applied here.
		/// </summary>
		private string _data;
		private string _name;
		private DateTime _created;
		private DateTime _notbefore;
		private DateTime _fetched;
		private DateTime _completed;
		/// <summary>
		/// Failed is an int, so it can hold either a count or a flag; nothing in this class
		/// increments it.
		/// </summary>
		private int _failed;
		private string _failure_message;
		private string _workerkey;
		/// <summary>
		/// Interval has no unit in this code and defaults to 0 when unset.
		/// </summary>
		private int _interval;
		private int _status;

		public int Id
		{
			get { return _id; }
			set { _id = value; }
		}

		public string Jobtype
		{
			get { return _jobtype; }
			set { _jobtype = value; }
		}

		public string Title
		{
			get { return _title; }
			set { _title = value; }
		}

		public string Data
		{
			get { return _data; }
			set { _data = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public DateTime Created
		{
			get { return _created; }
			set { _created = value; }
		}

		public DateTime Notbefore
		{
			get { return _notbefore; }
			set { _notbefore = value; }
		}

		public DateTime Fetched
		{
			get { return _fetched; }
			set { _fetched = value; }
		}

		public DateTime Completed
		{
			get { return _completed; }
			set { _completed = value; }
		}

		public int Failed
		{
			get { return _failed; }
			set { _failed = value; }
		}

		public string Failure_message
		{
			get { return _failure_message; }
			set { _failure_message = value; }
		}

		public string Workerkey
		{
			get { return _workerkey; }
			set { _workerkey = value; }
		}

		/// <summary>
		/// 自动轮训间隔时间
		/// </summary>
		public int Interval
		{
			get { return _interval; }
			set { _interval = value; }
		}

		/// <summary>
		/// 状态
		/// </summary>
		public int Status
		{
			get { return _status; }
			set { _status = value; }
		}

	}
}
