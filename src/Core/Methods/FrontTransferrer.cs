/*
 * Keeps users, their e-mails and their named profiles in memory, with one lock guarding all three
 * maps. Creating a patient or doctor by e-mail makes the user on first use, while creating by id
 * needs an existing user. Either way a new profile gets the next number and goes into that user's
 * patient or doctor list, and the rules read back are these profile numbers.
 */
using System;
using System.Collections.Generic;
using EMCAdapter.Base.Interfaces;
using UMKBCoreAPI.Models.Api.Responses;

namespace EMCAdapter.Core.Methods
{
    /// <inheritdoc cref="IFrontTransferrer"/>
    /// <remarks>Users, profiles and rules are held in memory.</remarks>
    public class FrontTransferrer : IFrontTransferrer
    {
        /// <summary>
        /// A user's profile numbers, split by role; the lists are changed only under the lock.
        /// </summary>
        private class User
        {
            public readonly List<uint> PatientRules = new List<uint>();
            public readonly List<uint> DoctorRules = new List<uint>();
        }

        private class Profile
        {
            public string LastName;
            public string FirstName;
            public string MiddleName;
        }

        private readonly object _lock = new object();
        /// <summary>
        /// E-mail to user id, ignoring letter case, so two e-mails differing only in case are one
        /// user; surrounding spaces are not trimmed.
        /// </summary>
        private readonly Dictionary<string, uint> _userIds = new Dictionary<string, uint>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// User ids run 1, 2, 3 in creation order, since each is Count + 1 and nothing in this
        /// class removes users.
        /// </summary>
        private readonly Dictionary<uint, User> _users = new Dictionary<uint, User>();
        /// <summary>
        /// Profile numbers share one sequence across patients and doctors.
        /// </summary>
        private readonly Dictionary<uint, Profile> _profiles = new Dictionary<uint, Profile>();

        public bool TryGetUserInfoByEmail(string email, out uint userId, out Alert alert)
        {
            alert = null;
            userId = 0;
            if (string.IsNullOrWhiteSpace(email))
            {
                alert = Alert.GetBadRequest("Не указана почта!");
                return false;
            }

            // On a miss TryGetValue leaves userId 0 and alert stays null, which callers read as an
            // unknown e-mail rather than an error.
            lock (_lock)
                return _userIds.TryGetValue(email, out userId);
        }

        public bool TryCreatePatient(string email, string lastName, string firstName, string middleName, out Alert alert)
            => TryCreateProfile(email, null, lastName, firstName, middleName, user => user.PatientRules, out alert);

        public bool TryCreatePatient(uint userId, string lastName, string firstName, string middleName, out Alert alert)
            => TryCreateProfile(null, userId, lastName, firstName, middleName, user => user.PatientRules, out alert);

        public bool TryCreateDoctor(string email, string lastName, string firstName, string middleName, out Alert alert)
            => TryCreateProfile(email, null, lastName, firstName, middleName, user => user.DoctorRules, out alert);

        public bool TryCreateDoctor(uint userId, string lastName, string firstName, string middleName, out Alert alert)
            => TryCreateProfile(null, userId, lastName, firstName, middleName, user => user.DoctorRules, out alert);

        public bool TryGetAllRulesByUserIdFromUMKB(uint userId, out List<uint> patientRules, out List<uint> doctorRules, out Alert alert)
        {
            patientRules = null;
            doctorRules = null;
            lock (_lock)
            {
                if (!_users.TryGetValue(userId, out var user))
                {
                    alert = Alert.GetBadRequest("Пользователь не найден!");
                    return false;
                }

                // Copies are taken inside the lock so the caller can use them while other requests
                // keep adding profiles.
                patientRules = new List<uint>(user.PatientRules);
                doctorRules = new List<uint>(user.DoctorRules);
            }

            alert = Alert.GetOk();
            return true;
        }

        /// <summary>
        /// Finds the user by e-mail (making a new one for a new e-mail) or by id, makes a profile
        /// with the names and adds its id to the chosen rule list of that user.
        /// </summary>
        private bool TryCreateProfile(string email, uint? userId, string lastName, string firstName, string middleName, Func<User, List<uint>> rules, out Alert alert)
        {
            lock (_lock)
            {
                User user;
                if (userId == null)
                {
                    if (string.IsNullOrWhiteSpace(email))
                    {
                        alert = Alert.GetBadRequest("Не указана почта!");
                        return false;
                    }

                    if (!_userIds.TryGetValue(email, out uint id))
                    {
                        id = (uint)_users.Count + 1;
                        _userIds.Add(email, id);
                        _users.Add(id, new User());
                    }

                    user = _users[id];
                }
                else if (!_users.TryGetValue(userId.Value, out user))
                {
                    // Only the id overloads reach this; an unknown id creates nothing.
                    alert = Alert.GetBadRequest("Пользователь не найден!");
                    return false;
                }

                // Example: a new e-mail creates user 1 and patient profile 1; TryCreateDoctor for
                // user 1 then adds profile 2, so rules read back as [1] and [2]. Repeating a call
                // adds another profile rather than reusing one.
                var profileId = (uint)_profiles.Count + 1;
                _profiles.Add(profileId, new Profile { LastName = lastName, FirstName = firstName, MiddleName = middleName });
                // The selector passed by the public wrappers decides whether the number goes to
                // the patient or doctor list.
                rules(user).Add(profileId);
            }

            alert = Alert.GetOk();
            return true;
        }
    }
}
