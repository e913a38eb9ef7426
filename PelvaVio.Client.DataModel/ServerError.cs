/*
 * Extension methods that classify exceptions from BelnoRen calls. Each predicate matches either
 * its own exception type or an SVException carrying the matching numeric error code. Callers can
 * therefore handle both forms of the same server error with one test.
 */
using System;
using BelnoRen.Core;
using BelnoRen.Rest;

namespace PelvaVio.Client.DataModel
{
	public static class ServerError
	{
		private static bool IsError(Exception ex, int serverError)
		{
			// Any exception that is not an SVException, including null, yields false. For an
			// SVException, the result is a plain equality test on ErrorCode.
			return ((ex as BelnoRen.Core.SVException) == null ? false : (serverError == ((BelnoRen.Core.SVException)ex).ErrorCode));
		}

		public static bool IsObjectNotFound(this Exception ex)
		{
			return (ex is BelnoRen.ObjectNotFound) || IsError(ex, -520093684);
		}

		public static bool IsAccessDenied(this Exception ex)
		{
			return (ex is BelnoRen.AccessDenied) || IsError(ex, -1593835519);
		}

		public static bool IsObjectAlreadyExists(this Exception ex)
		{
			return (ex is BelnoRen.ObjectAlreadyExists) || IsError(ex, -1593835510);
		}

		public static bool IsMaintenanceException(this Exception ex)
		{
			return (ex is BelnoRen.MaintenanceException) || IsError(ex, -520093687);
		}

		public static bool IsFileAlreadyExists(this Exception ex)
		{
			return (ex is BelnoRen.FileAlreadyExistsException) || IsError(ex, -1593835517);
		}

		public static bool IsFolderAlreadyExists(this Exception ex)
		{
			return (ex is BelnoRen.FolderAlreadyExistsException) || IsError(ex, -1593835516);
		}

		public static bool IsCannotDetermineBridgeException (this Exception ex)
		{
			return (ex is BelnoRen.Shared.CannotDetermineBridgeException) || IsError(ex, -520028120);
		}

		public static bool IsLockViolationException (this Exception ex)
		{
			return (ex is BelnoRen.LockViolationException) || IsError(ex, -1593835512);
		}
	}
}
