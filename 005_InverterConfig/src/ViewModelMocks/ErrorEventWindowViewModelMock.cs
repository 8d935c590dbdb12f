using InverterConfig.UI.ErrorEvents;
using System;

namespace InverterConfig.ViewModelMocks
{
    /// <summary>
    /// Sample fault list of ten entries, all "Critical" in state "Init" with the same short and
    /// long values.
    /// </summary>
    public class ErrorEventWindowViewModelMock : ErrorEventWindowViewModel
    {
        public ErrorEventWindowViewModelMock()
        {
            // Every entry takes DateTime.Now when it is built, so all timestamps fall within the
            // same moment and sorting by time gives no set order.
            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "100002",
                ErrorText = "Ethernetverbindung 2",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            // This repeats the same code and text as another entry, so the list holds exact
            // duplicates apart from the timestamp.
            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A010A",
                ErrorText = "Ethernetverbindung 2",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A0019",
                ErrorText = "Netzunterspannung",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            // Same code as the entry above with a different text: one code can appear with several
            // texts.
            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A0019",
                ErrorText = "Unterfrequenz",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "100002",
                ErrorText = "Netzunterspannung",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A010A",
                ErrorText = "Ethernetverbindung 2",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A0019",
                ErrorText = "Ethernetverbindung 2",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "100002",
                ErrorText = "Unterfrequenz",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "A0019",
                ErrorText = "Netzunterspannung",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });

            // The only entry whose text holds a non-ASCII character and an abbreviation, so this
            // text takes a different width from the others.
            ErrorEvents.Add(new ErrorEventViewModel
            {
                Timestamp = DateTime.Now,
                ErrorCode = "100002",
                ErrorText = "Netzunterspg.Außenl.",
                ErrorType = "Critical",
                State = "Init",
                ShortValue = 4,
                LongValue = 814
            });
        }
    }
}
