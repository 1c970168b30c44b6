/*
 * Gathers the game's web-server calls in one persistent MonoBehaviour, reached through the lazily
 * created Instance singleton. Each public method checks its arguments and then starts a coroutine.
 * The coroutine sends a WWW GET with the device key in the query string, waits for the reply,
 * decodes the JSON and reports the outcome through the caller's callback, often as a
 * RegistrationStates value. Registration replies refresh the PhoneProvided, SantaNameProvided and
 * EmailProvided flags. Level replies refresh LevelServer, which SendCoupon sends later. The daily
 * gift token is cached in PlayerPrefs by the nested GiftInfo class, so it survives restarts until
 * it is consumed or the day changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine;

/// <summary>
/// Обеспечивает взаимодействие с сервером.
/// </summary>
public class ServerGiftManager : MonoBehaviour
{
    /// <summary>
    /// Outcome codes passed to the registration callbacks; several object-typed callbacks below
    /// also receive Error or ContactsIsNotEnough from it.
    /// </summary>
    public enum RegistrationStates
    {
        /// <summary>
        /// Новая регистрация.
        /// </summary>
        New,
        /// <summary>
        /// Повторная регистрация.
        /// </summary>
        Old,
        /// <summary>
        /// Обновление данных успешно.
        /// </summary>
        UpdateDone,
        /// <summary>
        /// Санта с таким именем уже существует.
        /// </summary>
        SantaNameNotUnique,
        /// <summary>
        /// Не передан идентификатор.
        /// </summary>
        IdentificatorNotIsset,
        /// <summary>
        /// Для регистрации не хватает контактов.
        /// </summary>
        ContactsIsNotEnough,
        /// <summary>
        /// Произошла ошибка.
        /// </summary>
        Error
    }

    /// <summary>
    /// Assigned only by the Instance getter; Awake compares against it to remove duplicate
    /// components.
    /// </summary>
    private static ServerGiftManager _instance;
    /// <summary>
    /// Suffix appended to the hardware identifier in DeviceID. Awake assigns it, so a DeviceID read
    /// before any Awake has run has no suffix, because concatenating a null string adds nothing.
    /// </summary>
    public static string ID;
    /// <summary>
    /// Last level parsed from a server reply by GetGiftTokenRoutine or the GetLevel coroutine;
    /// SendCouponRoutine sends it. int.TryParse writes 0 into it when the text is not a number.
    /// </summary>
    public int LevelServer = 0;
    /// <summary>
    /// Both registration coroutines refresh these flags from the reply's Isset field: a P sets
    /// PhoneProvided and an M sets EmailProvided.
    /// </summary>
    public bool PhoneProvided;
    public bool SantaNameProvided;
    public bool EmailProvided;

    /// <summary>
    /// Идентификатор устройства.
    /// </summary>
    private static string DeviceID
    {
        get { return SystemInfo.deviceUniqueIdentifier + ID; }
    }

    /// <summary>
    /// Экземпляр класса.
    /// </summary>
    public static ServerGiftManager Instance
    {
        get
        {
            // Unity's bool test also treats a destroyed component as missing, so a new host object
            // is built once the old one is gone.
            if (!_instance)
            {
                _instance = new GameObject("_serverGiftManager").AddComponent<ServerGiftManager>();

                // Keeps the manager and any running request coroutines alive across scene loads.
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    /// <summary>
    /// Переопределение метода проверки на существование объекта в игровой сцене.
    /// </summary>
    protected void Awake()
    {
        // These preference writes come before the duplicate check, so a duplicate also performs
        // them before it destroys itself. A missing Level key reads as 0 and is raised to 1.
        PlayerPrefs.SetInt("GetCoupon", 0);

        if (PlayerPrefs.GetInt("Level") == 0)
        {
            PlayerPrefs.SetInt("Level", 1);
        }

        ID = "f12";
        // A second component that meets an existing instance removes its whole GameObject; the
        // return skips any further setup.
        if (_instance && _instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    #region DEBUG

    /// <summary>
    /// Sample calls of the public requests, listing the states each callback can receive.
    /// </summary>
    private static void TESTCALL()
    {
        Instance.RequestTreeUpdate(meals =>
        {
            if (meals == -1)
            {
            }
        });
        Instance.BaseRegistration((state, santaName) =>
                                  {
                                      switch (state)
                                      {
                                          case RegistrationStates.New:
                                              break;
                                          case RegistrationStates.Old:
                                              break;
                                          case RegistrationStates.Error:
                                              break;
                                      }
                                      Debug.LogWarning(state + " " + santaName);
                                  });

        Instance.FullRegistration("BestSanta", "+00 (000) 000-00-00", "santa@mail.example", state =>
                                                                                         {
                                                                                             switch (state)
                                                                                             {
                                                                                                 case RegistrationStates.UpdateDone:
                                                                                                     break;
                                                                                                 case RegistrationStates.Old:
                                                                                                     break;
                                                                                                 case RegistrationStates.SantaNameNotUnique:
                                                                                                     break;
                                                                                                 case RegistrationStates.IdentificatorNotIsset:
                                                                                                     break;
                                                                                                 case RegistrationStates.ContactsIsNotEnough:
                                                                                                     break;
                                                                                                 case RegistrationStates.Error:
                                                                                                     break;
                                                                                             }
                                                                                             Debug.LogWarning(state);
                                                                                         });

        Instance.GetGiftToken(info =>
                              {
                                  if (info.HasToken) {}
                                  Debug.LogWarning(info.HasToken + " " + info.Token);
                              });
        // The gift request above has only been started at this point, so this clears the cache
        // before its reply arrives, and the reply may write a token again.
        Instance.ConsumeToken();
    }

    #endregion

    /// <summary>
    /// Если в игре был получен жетон - его можно отметить как использованный.
    /// </summary>
    public void ConsumeToken()
    {
        // Clears the cached token so the next GiftInfo.GetInfo reports HasToken as false, then
        // logs the win.
        GiftInfo.Consume();

        FlurryLogger.Instance.CouponWon();
    }

    /// <summary>
    /// Получить подарок.
    /// </summary>
    public void GetGiftToken(Action<GiftInfo> onDone)
    {
        GiftInfo localInfo = GiftInfo.GetInfo();
        // A token cached for today is handed over at once, and the server is still asked, so
        // onDone runs twice: first with the cached info, then with the server's result.
        if (localInfo.HasToken)
        {
            onDone(localInfo);
            StartCoroutine(GetGiftTokenRoutine(localInfo, onDone));
        }
        else
        {
            // Without a cached token the callback runs only after the reply, with localInfo as the
            // fallback.
            StartCoroutine(GetGiftTokenRoutine(localInfo, onDone));
        }
    }

    /// <summary>
    /// Удаление ненужных символов при ответе сервера
    /// </summary>
    /// <param name="input"> Входящий текст </param>
    /// <returns> Возвращает новый сроку без лишних ненужных символов </returns>
    private static string KeepBracedBlocks(string input)
    {
        // Builds a mask array of the same length. Every character from a '{' through the next '}'
        // is copied to its own position, and every other slot stays '\0'. For example, "x{ok}y"
        // becomes "{ok}".
        char[] charArray = input.ToCharArray();
        char[] keptChars = new char[input.ToCharArray().Length];
        for (int i = 0; i < charArray.Length; i++)
        {
            if (charArray[i] == '{')
            {
                int limit = i + 1;
                keptChars[i] = '{';
                // Nesting is not tracked. For "{a{b}c}" the first scan stops at the first '}', the
                // scan from the inner '{' covers the same span, and the result is "{a{b}".
                for (; charArray[limit] != '}'; limit++)
                {
                    keptChars[limit] = charArray[limit];
                }
                keptChars[limit] = charArray[limit];
            }
        }
        string result = string.Empty;
        for (int i = 0; i < keptChars.Length; i++)
        {
            // Zero slots mark positions outside any block and are dropped when the string is
            // rebuilt.
            if (keptChars[i] != 0)
            {
                result += keptChars[i];
            }
        }
        return result;
    }

    /// <summary>
    /// Asks the server for today's gift, then updates the PlayerPrefs cache and LevelServer from
    /// the reply. def is the cached info returned when the reply gives nothing better.
    /// </summary>
    private IEnumerator GetGiftTokenRoutine(GiftInfo def, Action<GiftInfo> onDone)
    {
        WWW www = new WWW(string.Empty);
        // Levels 1 to 3 are sent with the identificator parameter; any other level sends only the
        // id parameter.
        if (InGameScriptCS.Instance.Level > 0 && InGameScriptCS.Instance.Level <= 3)
        {
            www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/GetGift.php?identificator={0}&lvl={1}", WWW.EscapeURL(DeviceID),
                                        InGameScriptCS.Instance.Level));
        }
        else
        {
            www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/GetGift.php?id={0}", WWW.EscapeURL(DeviceID)));
        }

        

        yield return www;

        // The stripped text is built from whatever body arrived, before the error check. It is
        // used only when the body is not a JSON object.
        string strippedText = KeepBracedBlocks(www.text);
        
        if (!string.IsNullOrEmpty(www.error))
        {
            // On a transport error the caller gets the cached info unchanged, and LevelServer is
            // not touched.
            onDone(def);
        }
        else
        {
            string answer = string.Empty;
            var response = Json.decode(www.text) as JsonObject;
            // Stripped text always starts with '{' or is empty, so a non-object body can never
            // equal a case label and always ends in the default branch.
            if (response == null) answer = strippedText;
            else if (response != null) answer = response["response"] == null ? string.Empty : response["response"].ToString().ToLower();
            Debug.Log(answer);
            switch (answer)
            {
                // The body is decoded again to read giftNum. That value becomes a token stamped
                // with the current time, which is saved and returned.
                case "available":
                    int token = int.Parse(((JsonObject)Json.decode(www.text))["giftNum"].ToString());
                    GiftInfo newInfo = new GiftInfo(token);
                    GiftInfo.Save(newInfo);
                    onDone(newInfo);
                    Debug.LogError("token");
                    yield return new WaitForSeconds(0.1f);
                    break;
                // A zero token fails HasToken, so Save writes an empty string, which clears the
                // cache. The generator's GetGift flag is also switched off.
                case "day count error":
                    GiftInfo newInf = new GiftInfo(0);
                    GiftInfo.Save(newInf);
                    InGameScriptCS.Instance.GetComponent<ElementsGeneratorCS>().GetGift = false;
                    onDone(newInf);
                    yield return new WaitForSeconds(0.1f);
                    break;
                // Any other answer returns the cached info.
                default:
                    onDone(def);
                    yield return new WaitForSeconds(0.1f);
                    break;
            }
            // The level is read only from a JSON reply that has a lvl key. An empty or non-numeric
            // value leaves LevelServer at 0.
            if (response == null)
            {
                yield return new WaitForSeconds(0.1f);
            }
            else if (response.ContainsKey("lvl"))
            {
                string lvl = response["lvl"] == null ? string.Empty : response["lvl"].ToString();
                int.TryParse(lvl, out LevelServer);
            }
        }
    }

    /// <summary>
    /// Получить информацию об обновлении дерева.
    /// </summary>
    public void RequestTreeUpdate(Action<int> onDone)
    {
        StartCoroutine(RequestTreeUpdateRoutine(onDone));
    }

    /// <summary>
    /// Reads the meals count from a static JSON file. onDone gets -1 for a transport error, a
    /// non-object body, or a missing or non-numeric meals field; for example, {"meals":"12"} gives
    /// 12.
    /// </summary>
    private IEnumerator RequestTreeUpdateRoutine(Action<int> onDone)
    {
        WWW www = new WWW("https://game.example/NewSantaRunner/meals.json");

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(-1);
        }
        else
        {
            var answer = Json.decode(www.text) as JsonObject;
            string response = answer == null || answer["meals"] == null ? string.Empty : answer["meals"].ToString().ToLower();
            int result = 0;
            if (int.TryParse(response, out result))
            {
                onDone(result);
            }
            else
            {
                onDone(-1);
            }
        }
    }
    
    /// <summary>
    /// Получить информацию о недельном обновлении.
    /// </summary>
    public void RequestWeeksUpdate(Action<string> onDone)
    {
        StartCoroutine(RequestWeekUpdateRoutine(onDone));
    }

    /// <summary>
    /// Passes the raw body back without parsing. The same string callback also receives the error
    /// message on failure and the word Empty for an empty body.
    /// </summary>
    private IEnumerator RequestWeekUpdateRoutine(Action<string> onDone)
    {
        WWW www = new WWW("https://game.example/NewSantaRunner/week.json");

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(www.error);
        }
        else
        {
            if (!string.IsNullOrEmpty(www.text))
            {
                onDone(www.text);
            }
            else {
                onDone("Empty");
            }
        }
    }

    /// <summary>
    /// Произвести базовую регистрацию (регистрация идентификатора устройства).
    /// </summary>
    public void BaseRegistration(Action<RegistrationStates, string> onDone)
    {
        StartCoroutine(BaseRegistrationRoutine(onDone));
    }

    /// <summary>
    /// Функция для базовой регистрации.
    /// </summary>
    public IEnumerator BaseRegistrationRoutine(Action<RegistrationStates, string> onDone)
    {
        // Registers the bare device key. The reply's response field decides between New and Old,
        // and it also returns the stored name and which contacts are on file.
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/Register.php?identificator={0}", WWW.EscapeURL(DeviceID)));

        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error, string.Empty);
        }
        else
        {
            var response = Json.decode(www.text) as JsonObject;
            // A body that is not a JSON object is reported as Error with an empty name, and the
            // provided flags keep their old values.
            if (response == null)
            {
                onDone(RegistrationStates.Error, string.Empty);
                yield break;
            }
            string answer = response["response"].ToString().ToLower();
            string santaName = response["name"] == null ? string.Empty : response["name"].ToString();
            string setted = response["Isset"] == null ? string.Empty : response["Isset"].ToString();
            // The flags are updated before the answer is checked, so even an Error answer
            // refreshes them.
            SantaNameProvided = !string.IsNullOrEmpty(santaName);
            PhoneProvided = setted.Contains("P");
            EmailProvided = setted.Contains("M");

            switch (answer)
            {
                // isset maps to Old and added maps to New, and both pass on the returned name; any
                // other answer yields Error with an empty name.
                case "isset":
                    onDone(RegistrationStates.Old, santaName);
                    yield break;
                case "added":
                    onDone(RegistrationStates.New, santaName);
                    yield break;
                default:
                    onDone(RegistrationStates.Error, string.Empty);
                    break;
            }
        }
    }

    /// <summary>
    /// Регистрация телефона.
    /// </summary>
    public void RegisterPhone(string phone, Action<RegistrationStates> onDone)
    {
        // Null or empty input is rejected without a request. Whitespace-only input passes this
        // check and is trimmed to an empty string.
        if (string.IsNullOrEmpty(phone))
        {
            onDone(RegistrationStates.ContactsIsNotEnough);
            return;
        }
        // Only the phone is filled in; the name and email go out as empty parameters.
        StartCoroutine(FullRegistrationRoutine(string.Empty, phone.Trim(), string.Empty, onDone));
    }

    /// <summary>
    /// Регистрация почты.
    /// </summary>
    public void RegisterMail(string mail, Action<RegistrationStates> onDone)
    {
        // Same check as RegisterPhone; only the trimmed mail is sent.
        if (string.IsNullOrEmpty(mail))
        {
            onDone(RegistrationStates.ContactsIsNotEnough);
            return;
        }
        StartCoroutine(FullRegistrationRoutine(string.Empty, string.Empty, mail.Trim(), onDone));
    }

    /// <summary>
    /// Регистрация имени Санты.
    /// </summary>
    public void RegisterSantaName(string santaName, Action<RegistrationStates> onDone)
    {
        // Same check as RegisterPhone; only the trimmed name is sent.
        if (string.IsNullOrEmpty(santaName))
        {
            onDone(RegistrationStates.ContactsIsNotEnough);
            return;
        }
        StartCoroutine(FullRegistrationRoutine(santaName.Trim(), string.Empty, string.Empty, onDone));
    }

    /// <summary>
    /// Функция для полной регистрации.
    /// </summary>
    public void FullRegistration(string santaName, string phone, string email, Action<RegistrationStates> onDone)
    {
        // All three contacts are required here. Unlike the single-field methods, the values are
        // sent without trimming.
        if (string.IsNullOrEmpty(phone) || string.IsNullOrEmpty(email) || string.IsNullOrEmpty(santaName))
        {
            onDone(RegistrationStates.ContactsIsNotEnough);
            return;
        }
        StartCoroutine(FullRegistrationRoutine(santaName, phone, email, onDone));
    }

    /// <summary>
    /// корутина для полной регистрации.
    /// </summary>
    protected IEnumerator FullRegistrationRoutine(string santaName, string phone, string email, Action<RegistrationStates> onDone)
    {
        // Sends all four fields in one request. Each field is URL-escaped, and an empty field
        // arrives as an empty parameter.
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/Register.php?identificator={0}&name={1}&phone={2}&email={3}",
                                        WWW.EscapeURL(DeviceID), WWW.EscapeURL(santaName), WWW.EscapeURL(phone), WWW.EscapeURL(email)));

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error);
        }
        else
        {
            var response = Json.decode(www.text) as JsonObject;
            if (response == null)
            {
                onDone(RegistrationStates.Error);
                yield break;
            }
            string answer = response["response"].ToString().ToLower();
            // SantaNameProvided changes only while RegistrationManager has no current name, and
            // then it follows the submitted name rather than the reply.
            if (string.IsNullOrEmpty(RegistrationManager.Instance.CurName))
            {
                SantaNameProvided = !string.IsNullOrEmpty(santaName);
            }
            string setted = response["Isset"] == null ? string.Empty : response["Isset"].ToString();
            PhoneProvided = setted.Contains("P");
            EmailProvided = setted.Contains("M");

            // Each answer string maps to one state with its exact spelling; anything unlisted
            // becomes Error.
            switch (answer)
            {
                case "identificator not isset":
                    onDone(RegistrationStates.IdentificatorNotIsset);
                    break;
                case "update is succesfull":
                    // A non-empty submitted name becomes RegistrationManager's current name.
                    // Phone-only or mail-only updates reach the else branch and also log that
                    // message.
                    if (RegistrationManager.Instance && !string.IsNullOrEmpty(santaName))
                    {
                        RegistrationManager.Instance.CurName = santaName;
                    }
                    else {
                        Debug.Log("RegistrationManager.Instance is NULL!");
                    }
                    onDone(RegistrationStates.UpdateDone);
                    break;
                case "isset":
                    onDone(RegistrationStates.Old);
                    break;
                case "namenotunique":
                    onDone(RegistrationStates.SantaNameNotUnique);
                    break;
                default:
                    onDone(RegistrationStates.Error);
                    break;
            }
            Debug.Log(answer);
        }
    }

    /// <summary>
    /// ПОСЫЛАЕМ УРОВЕНЬ ТЕПЕРЬ НА СЕРВЕР
    /// </summary>
    public void SetLevel(int lvl, Action<object> onDone)
    {
        // Level 0 is dropped silently, and onDone is never called.
        if (lvl == 0)
        {
            return;
        }
        StartCoroutine(SendGetLevel(lvl, onDone));
    }

    /// <summary>
    /// Reports the level through the gift endpoint. onDone is called only on a transport error,
    /// with Error, and the reply body is not read.
    /// </summary>
    private IEnumerator SendGetLevel(int lvl, Action<object> onDone) // coroutina
    {
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/GetGift.php?identificator={0}&lvl={1}",
                                        WWW.EscapeURL(DeviceID), WWW.EscapeURL(lvl.ToString())));

        yield return www;
        Debug.Log(www.url);

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error);
        }
    }

    /// <summary>
    /// Получаем УРОВЕНЬ С СЕРВРА
    /// </summary>
    public void GetLevel(Action<object> onDone)
    {
        StartCoroutine(SendGetLevel(onDone));
    }

    /// <summary>
    /// Overload without a level: asks the same endpoint by id alone and reads lvl back.
    /// </summary>
    private IEnumerator SendGetLevel(Action<object> onDone) // coroutina
    {
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/GetGift.php?id={0}",
                                        WWW.EscapeURL(DeviceID)));

        yield return www;

        // On a transport error onDone is not called, and LevelServer keeps its value.
        if (!string.IsNullOrEmpty(www.error))
        {
        }
        else
        {
            var response = Json.decode(www.text) as JsonObject;
            // A non-object reply, a missing key or an empty value resets LevelServer to 0. A value
            // such as "null" is logged and also ends as 0 through TryParse, while "3" sets 3.
            if (response != null && response.ContainsKey("lvl"))
            {
                string lvl = response["lvl"] == null ? string.Empty : response["lvl"].ToString();
                if (!string.IsNullOrEmpty(lvl))
                {
                    switch (lvl)
                    {
                        case "null":
                            Debug.Log("null");
                            break;
                    }
                    int.TryParse(lvl, out LevelServer);
                }
                else {
                    LevelServer = 0;
                }
            }
            else {
                LevelServer = 0;
            }
            // The callback receives the level boxed as an object.
            onDone(LevelServer);
        }
    }

    /// <summary>
    /// Функция PHP отправляет приглашения работает тепеь.
    /// </summary>
    public void SendInviteMailToserv(string email, Action<object> onDone)
    {
        // An empty address fails at once with ContactsIsNotEnough, passed through the object
        // callback.
        if (string.IsNullOrEmpty(email))
        {
            onDone(RegistrationStates.ContactsIsNotEnough);
            return;
        }
        StartCoroutine(SendInviteMail(email, onDone));
    }

    private IEnumerator SendInviteMail(string email, Action<object> onDone)
    {
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RegScripts/SendInvite.php?uid={0}&Mail={1}",
                                        WWW.EscapeURL(DeviceID), WWW.EscapeURL(email)));

        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error);
        }
        else
        {
            // The Result field is read with SimpleJSON rather than the Json decoder used
            // elsewhere, and it is passed on as a string.
            string response = SimpleJSON.JSON.Parse(www.text)["Result"].ToString();
            onDone(response);
            Debug.Log(response);
        }
    }

    /// <summary>
    /// Отправка купона на сервер
    /// </summary>
    public void SendCoupon(string phone, Action<bool, string, int> onDone)
    {
        Debug.Log(" phone " + phone + " " + WWW.EscapeURL(DeviceID));
        StartCoroutine(SendCouponRoutine(phone, onDone));
    }

    protected IEnumerator SendCouponRoutine(string phone, Action<bool, string, int> onDone)
    {
        // The request carries the device key, the phone (null is sent as empty) and the cached
        // LevelServer. GetLevel or a gift request must have finished first for the level to be
        // current.
        string link = string.Format("https://game.example/CapsPromo/MIX/couponToken_V3b.php?identificator={0}&phone={1}&lvl={2}",
                                    WWW.EscapeURL(DeviceID), WWW.EscapeURL(phone ?? string.Empty), LevelServer);
        WWW www = new WWW(link);


        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            // A transport failure reports false, the error text and code 100.
            onDone(false, www.error, 100);
        }
        else
        {
            bool done = false;
            // A non-object body becomes an empty JsonObject, so the key checks below still work.
            var answer = Json.decode(www.text) as JsonObject ?? new JsonObject();
            // Status comes from substring checks on the serialized reply, and issued is tested
            // before successful. The issued case shows the wrong-coupon message through
            // LoginManager.
            if (answer.ToString().Contains("issued"))
            {
                LoginManager.Instance.BackMessageCoupone.SetActive(true);
                LoginManager.Instance.CouponNumberWronge.Show();
            }
            else if (answer.ToString().Contains("successful"))
            {
                done = true;
            }
            // errorCode and errorDesc are read only when errorCode is present; otherwise the code
            // is 0 and the message is empty.
            int errorCode = answer.ContainsKey("errorCode") ? int.Parse(answer["errorCode"].ToString()) : 0;
            string message = answer.ContainsKey("errorCode") ? answer["errorDesc"].ToString() : string.Empty;

            onDone(done, message, errorCode);
        }
    }

    /// <summary>
    /// Получение состояния поздраления с днем рождения
    /// </summary>
    public void GetAgeAction(Action<object> onDone)
    {
        StartCoroutine(GetAge(onDone));
    }

    /// <summary>
    /// Asks for the birthday state with GetAge=1. A body of exactly "1" sets LoginManager.Age, and
    /// the raw body goes to onDone either way.
    /// </summary>
    protected IEnumerator GetAge(Action<object> onDone)
    {
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RequestCheck.php?GetAge={0}&uid={1}",
                                        1, WWW.EscapeURL(DeviceID)));
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error);
        }
        else
        {
            string response = www.text;

            if (response == 1.ToString())
            {
                LoginManager.Instance.Age = true;
            }
            onDone(response);
        }
    }

    /// <summary>
    /// Отправка состояния поздраления с днем рождения
    /// </summary>
    public void SetAgeAction(Action<object> onDone)
    {
        Debug.Log(DeviceID);
        StartCoroutine(SetAge(onDone));
    }

    /// <summary>
    /// Sends SetAge=1 for this device and passes back either the raw body or Error.
    /// </summary>
    protected IEnumerator SetAge(Action<object> onDone)
    {
        WWW www = new WWW(string.Format("https://game.example/NewSantaRunner/RequestCheck.php?SetAge={0}&uid={1}",
                                        1, WWW.EscapeURL(DeviceID)));
        yield return www;

        if (!string.IsNullOrEmpty(www.error))
        {
            onDone(RegistrationStates.Error);
        }
        else
        {
            string response = www.text;
            onDone(response);
        }
    }

    /// <summary>
    /// Информация о присланном жетоне.
    /// </summary>
    public class GiftInfo
    {
        /// <summary>
        /// Moment the token was received; HasToken compares only its date part.
        /// </summary>
        private DateTime _lastTokenDate;
        private readonly int _token;

        /// <summary>
        /// Parses the form written by ToString: the binary date and the token, joined by a colon.
        /// An empty source leaves MinValue and token 0, so HasToken is false.
        /// </summary>
        public GiftInfo(string source)
        {
            _lastTokenDate = DateTime.MinValue;
            if (!string.IsNullOrEmpty(source))
            {
                string[] split = source.Split(':');
                _lastTokenDate = DateTime.FromBinary(Int64.Parse(split[0]));
                _token = int.Parse(split[1]);
            }
        }

        /// <summary>
        /// Stamps a fresh token with the current local time.
        /// </summary>
        public GiftInfo(int token)
        {
            _token = token;
            _lastTokenDate = DateTime.Now;
        }

        public static GiftInfo GetInfo()
        {
            return new GiftInfo(PlayerPrefs.GetString("GiftTokenInfo", string.Empty));
        }

        /// <summary>
        /// Saving an info without a valid token writes an empty string, which has the same effect
        /// as Consume.
        /// </summary>
        public static void Save(GiftInfo info)
        {
            PlayerPrefs.SetString("GiftTokenInfo", info.ToString());
        }

        public static void Consume()
        {
            PlayerPrefs.SetString("GiftTokenInfo", string.Empty);
        }

        public bool HasToken
        {
            // A token counts only on the calendar day it was saved and only when it is above 0.
            // After midnight the cached value reads as no token.
            get { return _lastTokenDate.Date == DateTime.Today && _token > 0; }
        }

        public int Token
        {
            get { return HasToken ? _token : 0; }
        }

        public override string ToString()
        {
            // Only the date part is stored, so a reloaded token is stamped at midnight of that
            // day.
            return HasToken ? string.Format("{0}:{1}", _lastTokenDate.Date.ToBinary(), _token) : string.Empty;
        }
    }
}
