// Stand-in for the knowledge-base client library's alert: the status that every response carries.
namespace UMKBCoreAPI.Models.Api.Responses
{
    public class Alert
    {
        public string Code { get; set; }

        public string Level { get; set; }

        public string Message { get; set; }

        public string Title { get; set; }

        public static Alert GetOk(string message = "Успешно.", string title = "OK", bool notify = false, int number = 0)
            => new Alert { Code = "200", Level = "success", Message = message, Title = title };

        public static Alert GetBadRequest(string message = "Сервер обнаружил в запросе клиента синтаксическую ошибку.", string title = "Bad Request", bool notify = false, int number = 0)
            => new Alert { Code = "400", Level = "error", Message = message, Title = title };

        public static Alert GetForbidden(string message = "Запрещено.", string title = "Forbidden", bool notify = false, int number = 0)
            => new Alert { Code = "403", Level = "error", Message = message, Title = title };

        public static Alert GetForbidden(string message, bool notify, int number)
            => GetForbidden(message, "Forbidden", notify, number);

        public static Alert GetInternalError(string message = "Внутренняя ошибка сервера.", string title = "Internal Server Error", bool notify = false, int number = 0)
            => new Alert { Code = "500", Level = "error", Message = message, Title = title };
    }
}
